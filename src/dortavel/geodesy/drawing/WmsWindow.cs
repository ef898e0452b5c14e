/*
 * A dialog that connects to a Web Map Service typed or picked in a combo box, reads its
 * capabilities, and lists as checkable items only the layers whose GetSwissSrs value is not
 * negative. The connect handler sets _wms and _capabilities. GetSelectedWmsLayers later reads
 * _capabilities to build a Drawing2D.WmsLayer for each checked item, so it depends on a successful
 * connect first. Server URLs live in application settings: Load fills the combo from them and OK
 * writes the combo's list and current text back. A find box searches the listed layers by title,
 * name and abstract.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// Window for importing WMS layers (WMS = Web Map Service).
    /// Wraps WmsClient class.
    /// </summary>
    public class WmsWindow : Form
    {
        /// <summary>
        /// Set on each connect attempt and not reset when one fails. A rejected capabilities object
        /// can stay here, but the list is cleared, so nothing can be checked against it.
        /// </summary>
        private WmsClient _wms;
        private WmsCapabilities _capabilities;

        private IContainer components = null;
        private Panel panBottom;
        private Button btnCancel;
        private Button btnOk;
        private Label lblServerUrl;
        private Button btnServerConnect;
        private Label lblLayers;
        private ListView lvLayers;
        private ColumnHeader colLayerTitle;
        private Label lblServerName;
        private ComboBox cboServerUrl;
        private TextBox txtServerName;
        private TextBox txtLayerDescr;
        private Button btnFind;
        private TextBox txtFind;

        /// <summary>
        /// Constructor 
        /// </summary>
        public WmsWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Repeats the whole attempt while the user answers Retry, rereading the combo text each
        /// time. An exception whose message starts with "wms_msg" is used as the resource key for
        /// the warning; any other exception shows the generic connection error.
        /// </summary>
        private void btnServerConnect_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            btnServerConnect.Enabled = false;
            // Lets the wait cursor and the disabled button repaint before the blocking request
            // starts.
            Application.DoEvents();
            while (true)
            {
                try
                {
                    _wms = new WmsClient(cboServerUrl.Text);
                    _capabilities = _wms.Capabilities;
                    if (_capabilities != null)
                    {
                        // Only capabilities reporting a 1.x version are accepted.
                        if (!_capabilities.WmsVersion.StartsWith("1."))
                            throw new Exception("wms_msgVersionError");
                        // The service name must compare equal to "WMS" or "OGC:WMS"; anything else
                        // is rejected.
                        if (_capabilities.ServiceName.CompareTo("WMS") != 0 && _capabilities.ServiceName.CompareTo("OGC:WMS") != 0)
                            throw new Exception("wms_msgNameError");

                        lvLayers.Items.Clear();
                        foreach (WmsLayer layer in _capabilities.Layers)
                        {
                            if (layer.GetSwissSrs() > -1)
                            {
                                // Name holds the layer name that GetSelectedWmsLayers passes to
                                // GetLayerByName. Tag holds the abstract, which the description
                                // box shows and Find searches.
                                ListViewItem lvi = new ListViewItem(layer.Title);
                                lvi.Name = layer.Name;
                                lvi.Tag = layer.Abstract;
                                lvLayers.Items.Add(lvi);
                            }
                        }
                        if (lvLayers.Items.Count == 0)
                            throw new Exception("wms_msgSrsError");

                        // The list sorts ascending, so this selects the first title
                        // alphabetically. It raises SelectedIndexChanged, which fills the
                        // description box.
                        lvLayers.Items[0].Selected = true;

                        lblServerName.Enabled = true;
                        txtServerName.Enabled = true;

                        // Uses the abstract unless it is null, empty or just "WMS"; otherwise
                        // falls back to the service title.
                        if (_capabilities.ServiceAbstract != null && _capabilities.ServiceAbstract != "" && _capabilities.ServiceAbstract != "WMS")
                            txtServerName.Text = _capabilities.ServiceAbstract;
                        else
                            txtServerName.Text = _capabilities.ServiceTitle;
                        lblLayers.Enabled = true;
                        txtLayerDescr.Enabled = true;
                        lvLayers.Enabled = true;
                        // Always true here, because an empty list threw just above.
                        txtFind.Enabled = (lvLayers.Items.Count > 0);

                        // A URL joins the combo history only after a successful connect.
                        // btnOk_Click persists that history.
                        if (!cboServerUrl.Items.Contains(cboServerUrl.Text))
                            cboServerUrl.Items.Add(cboServerUrl.Text);
                    }
                    else
                        throw new Exception("wms_msgConnectionError");
                }
                catch (Exception caughtEx)
                {
                    lblServerName.Enabled = false;
                    txtServerName.Enabled = false;
                    lblLayers.Enabled = false;
                    txtLayerDescr.Enabled = false;
                    lvLayers.Enabled = false;
                    txtFind.Enabled = false;
                    lvLayers.Items.Clear();

                    string strErrorKey = "wms_msgConnectionError";
                    if (caughtEx.Message.StartsWith("wms_msg"))
                        strErrorKey = caughtEx.Message;
                    if (System.Windows.Forms.MessageBox.Show(this, Drawing2D.LangResx.GetString(strErrorKey, Drawing2D.LangCulture),
                        Drawing2D.LangResx.GetString("wms_msgError", Drawing2D.LangCulture), MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry)
                    {
                        continue;
                    }
                }
                // Reached after success or after Cancel in the error box; both leave the loop and
                // restore the button and cursor.
                break;
            }
            btnServerConnect.Enabled = true;
            Cursor = Cursors.Default;
        }

        private void WmsWindow_Load(object sender, EventArgs e)
        {
            Drawing2D.UpdateUI(this);
            txtLayerDescr.Text = Drawing2D.LangResx.GetString("wms_txtLayerDescr", Drawing2D.LangCulture);
            // The fixed entry goes in first; saved servers follow in stored order, skipping
            // duplicates.
            cboServerUrl.Items.Add("http://wms.mapserver.example/");
            if (Properties.Settings.Default.LastWmsServers != null)
            {
                for (int i = 0; i < Properties.Settings.Default.LastWmsServers.Count; i++)
                {
                    if (!cboServerUrl.Items.Contains(Properties.Settings.Default.LastWmsServers[i]))
                        cboServerUrl.Items.Add(Properties.Settings.Default.LastWmsServers[i]);
                }
            }
            // Setting Text raises TextChanged, which enables Connect if the saved URL has an http
            // or https prefix.
            cboServerUrl.Text = Properties.Settings.Default.LastWmsServer;
        }

        /// <summary>
        /// Settings are saved before the empty-list check, so URL history is kept even when the
        /// dialog stays open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.LastWmsServers == null)
                Properties.Settings.Default.LastWmsServers = new System.Collections.Specialized.StringCollection();
            for (int i = 0; i < cboServerUrl.Items.Count; i++)
            {
                if (!Properties.Settings.Default.LastWmsServers.Contains(cboServerUrl.Items[i].ToString()))
                    Properties.Settings.Default.LastWmsServers.Add(cboServerUrl.Items[i].ToString());
            }
            Properties.Settings.Default.LastWmsServer = cboServerUrl.Text;
            Properties.Settings.Default.Save();

            // Tests listed items, not checked ones. OK with nothing checked still closes, and
            // GetSelectedWmsLayers then returns an empty array.
            if (lvLayers.Items.Count == 0)
            {
                MessageBox.Show(Drawing2D.LangResx.GetString("wms_msgLayerError", Drawing2D.LangCulture),
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Overrides the OK result that btnOk's DialogResult set, keeping the form open.
                DialogResult = DialogResult.None;
                return;
            }
        }

        private void cboServerUrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnServerConnect.Enabled = (cboServerUrl.Text.Length > 0 && cboServerUrl.Text.StartsWith("http://") || cboServerUrl.Text.StartsWith("https://"));
        }

        private void cboServerUrl_TextChanged(object sender, EventArgs e)
        {
            btnServerConnect.Enabled = (cboServerUrl.Text.Length > 0 && cboServerUrl.Text.StartsWith("http://") || cboServerUrl.Text.StartsWith("https://"));
        }

        private void cboServerUrl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                // Calls the handler directly, so Enter starts a connect whether or not the button
                // is enabled.
                btnServerConnect_Click(sender, e);
            }
        }

        /// <summary>
        /// Needs a prior successful connect, since it reads _capabilities and looks each checked
        /// item up by its Name.
        /// </summary>
        internal Drawing2D.WmsLayer[] GetSelectedWmsLayers()
        {
            List<Drawing2D.WmsLayer> layerList = new List<Drawing2D.WmsLayer>();

            //for each checked item, create a WmsLayer with MapServerUrl and LayerName
            foreach (ListViewItem selectedItem in lvLayers.CheckedItems)
            {
                WmsLayer activeLayer = _capabilities.GetLayerByName(selectedItem.Name);
                string strFormat = "";

                // Format preference is png, then gif, jpeg, tiff; otherwise the first format the
                // server lists.
                if (_capabilities.GetMapFormats.Contains("image/png"))
                    strFormat = "image/png";
                else if (_capabilities.GetMapFormats.Contains("image/gif"))
                    strFormat = "image/gif";
                else if (_capabilities.GetMapFormats.Contains("image/jpeg"))
                    strFormat = "image/jpeg";
                else if (_capabilities.GetMapFormats.Contains("image/tiff"))
                    strFormat = "image/tiff";
                else
                    strFormat = _capabilities.GetMapFormats[0];

                double[] bbPts = activeLayer.GetSwissBoundingBox();
                int[] fixedSize = null;
                // A fixed size is passed only when both dimensions are positive. For example, 512
                // by 0 gives null.
                if (activeLayer.FixedWidth > 0 && activeLayer.FixedHeight > 0)
                {
                    fixedSize = new int[] { activeLayer.FixedWidth, activeLayer.FixedHeight };
                }
                // Opaque layers get 1.0 and all others 0.5.
                float transparency = 0.5f;
                if (activeLayer.Opaque)
                    transparency = 1.0f;
                // The layer title is passed for two parameters and the layer name for two.
                layerList.Add(new Drawing2D.WmsLayer(activeLayer.Name, activeLayer.Title, activeLayer.Title, _capabilities.GetMapUrl, activeLayer.Name,
                    _capabilities.WmsVersion, strFormat, activeLayer.GetSwissSrs(), bbPts, activeLayer.LegendUrl, fixedSize, transparency));
            }
            return layerList.ToArray();
        }

        private void lvLayers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvLayers.SelectedItems.Count > 0)
            {
                // A null or whitespace abstract shows the localized placeholder instead, with
                // {NAME} replaced by the item's title.
                if (lvLayers.SelectedItems[0].Tag != null && lvLayers.SelectedItems[0].Tag.ToString().Trim() != "")
                {
                    txtLayerDescr.Text = lvLayers.SelectedItems[0].Tag.ToString();
                }
                else
                    txtLayerDescr.Text = Drawing2D.LangResx.GetString("wms_txtLayerNoDescr", Drawing2D.LangCulture).Replace("{NAME}", lvLayers.SelectedItems[0].Text);
            }
        }

        private void lvLayers_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // MultiSelect is off, so checking an item also moves the single selection to it and
            // updates the description.
            e.Item.Selected = true;
        }

        /// <summary>
        /// Case-insensitive substring search over title, name and abstract. It starts just after
        /// the selected item, so repeated clicks step through the matches.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            if (txtFind.Text != "" && lvLayers.Items.Count > 0)
            {
                while (true)
                {
                    int startIdx = -1;
                    if (lvLayers.SelectedItems.Count == 1)
                        startIdx = lvLayers.SelectedIndices[0];

                    for (int i = startIdx + 1; i < lvLayers.Items.Count; i++)
                    {
                        if (lvLayers.Items[i].Text.ToLowerInvariant().IndexOf(txtFind.Text.ToLowerInvariant()) > -1 ||
                            lvLayers.Items[i].Name.ToLowerInvariant().IndexOf(txtFind.Text.ToLowerInvariant()) > -1 ||
                            (lvLayers.Items[i].Tag != null && lvLayers.Items[i].Tag.ToString().ToLowerInvariant().IndexOf(txtFind.Text.ToLowerInvariant()) > -1))
                        {
                            lvLayers.Items[i].Selected = true;
                            lvLayers.Items[i].EnsureVisible();
                            // Moves focus back to the Find button so Enter or another click
                            // continues from the new selection.
                            btnFind.Focus();
                            return;
                        }
                    }
                    // The wrap prompt appears only when the search began after index 0. With item
                    // 0 selected (startIdx 0) or nothing selected (-1), the search has already
                    // covered the list from the start, so it just reports not found.
                    if (startIdx > 0)
                    {
                        // The resource string contains a literal backslash-n, turned into a real
                        // newline here. {TEXT} is replaced by the search text.
                        if (MessageBox.Show(Drawing2D.LangResx.GetString("wms_msgNotFound", Drawing2D.LangCulture).Replace("\\n", "\n").Replace("{TEXT}", txtFind.Text),
                                btnFind.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            //Search from the beginning
                            lvLayers.SelectedItems.Clear();
                            // With the selection cleared, startIdx becomes -1 on the next pass and
                            // scanning restarts at item 0.
                            continue;
                        }
                        else
                            break;
                    }
                    else
                    {
                        // Shows only the part of the message before the literal backslash-n,
                        // leaving out the wrap question.
                        MessageBox.Show(Drawing2D.LangResx.GetString("wms_msgNotFound", Drawing2D.LangCulture).Substring(0, Drawing2D.LangResx.GetString("wms_msgNotFound", Drawing2D.LangCulture).IndexOf("\\n")).Replace("{TEXT}", txtFind.Text),
                            btnFind.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }

                }
            }
        }

        private void txtFind_TextChanged(object sender, EventArgs e)
        {
            // Find stays disabled until there is search text and at least one listed layer.
            btnFind.Enabled = (txtFind.Text.Length > 0 && lvLayers.Items.Count > 0);
        }

        private void txtFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                btnFind_Click(sender, e);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls with the server name, layer list, description and find box disabled
        /// until a connect succeeds, and wires the event handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WmsWindow));
            this.panBottom = new Panel();
            this.txtFind = new TextBox();
            this.btnFind = new Button();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.lblServerUrl = new Label();
            this.btnServerConnect = new Button();
            this.lblLayers = new Label();
            this.lvLayers = new ListView();
            this.colLayerTitle = new ColumnHeader();
            this.lblServerName = new Label();
            this.cboServerUrl = new ComboBox();
            this.txtServerName = new TextBox();
            this.txtLayerDescr = new TextBox();
            this.panBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.txtFind);
            this.panBottom.Controls.Add(this.btnFind);
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Dock = DockStyle.Bottom;
            this.panBottom.Location = new Point(0, 322);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new Size(691, 40);
            this.panBottom.TabIndex = 74;
            // 
            // txtFind
            // 
            this.txtFind.Enabled = false;
            this.txtFind.Location = new Point(9, 10);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new Size(159, 20);
            this.txtFind.TabIndex = 82;
            this.txtFind.TextChanged += new EventHandler(this.txtFind_TextChanged);
            this.txtFind.KeyDown += new KeyEventHandler(this.txtFind_KeyDown);
            // 
            // btnFind
            // 
            this.btnFind.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnFind.Enabled = false;
            this.btnFind.Location = new Point(176, 8);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new Size(80, 23);
            this.btnFind.TabIndex = 28;
            this.btnFind.Text = "Find";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new EventHandler(this.btnFind_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(599, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 23);
            this.btnCancel.TabIndex = 27;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(511, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(80, 23);
            this.btnOk.TabIndex = 26;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // lblServerUrl
            // 
            this.lblServerUrl.Location = new Point(8, 8);
            this.lblServerUrl.Name = "lblServerUrl";
            this.lblServerUrl.Size = new Size(200, 16);
            this.lblServerUrl.TabIndex = 75;
            this.lblServerUrl.Text = "WMS server address:";
            // 
            // btnServerConnect
            // 
            this.btnServerConnect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnServerConnect.Enabled = false;
            this.btnServerConnect.Location = new Point(592, 24);
            this.btnServerConnect.Name = "btnServerConnect";
            this.btnServerConnect.Size = new Size(88, 23);
            this.btnServerConnect.TabIndex = 77;
            this.btnServerConnect.Text = "Connect";
            this.btnServerConnect.UseVisualStyleBackColor = true;
            this.btnServerConnect.Click += new EventHandler(this.btnServerConnect_Click);
            // 
            // lblLayers
            // 
            this.lblLayers.AutoSize = true;
            this.lblLayers.Enabled = false;
            this.lblLayers.Location = new Point(8, 104);
            this.lblLayers.Name = "lblLayers";
            this.lblLayers.Size = new Size(84, 13);
            this.lblLayers.TabIndex = 78;
            this.lblLayers.Text = "Layers to import:";
            // 
            // lvLayers
            // 
            this.lvLayers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvLayers.CheckBoxes = true;
            this.lvLayers.Columns.AddRange(new ColumnHeader[] { this.colLayerTitle });
            this.lvLayers.Enabled = false;
            this.lvLayers.FullRowSelect = true;
            this.lvLayers.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvLayers.HideSelection = false;
            this.lvLayers.Location = new Point(8, 120);
            this.lvLayers.MultiSelect = false;
            this.lvLayers.Name = "lvLayers";
            this.lvLayers.Size = new Size(424, 192);
            this.lvLayers.Sorting = SortOrder.Ascending;
            this.lvLayers.TabIndex = 79;
            this.lvLayers.UseCompatibleStateImageBehavior = false;
            this.lvLayers.View = System.Windows.Forms.View.Details;
            this.lvLayers.ItemChecked += new ItemCheckedEventHandler(this.lvLayers_ItemChecked);
            this.lvLayers.SelectedIndexChanged += new EventHandler(this.lvLayers_SelectedIndexChanged);
            // 
            // colLayerTitle
            // 
            this.colLayerTitle.Tag = "colLayerTitle";
            this.colLayerTitle.Text = "Name";
            this.colLayerTitle.Width = 400;
            // 
            // lblServerName
            // 
            this.lblServerName.Enabled = false;
            this.lblServerName.Location = new Point(8, 56);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new Size(200, 16);
            this.lblServerName.TabIndex = 80;
            this.lblServerName.Text = "Server name/description";
            // 
            // cboServerUrl
            // 
            this.cboServerUrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cboServerUrl.FormattingEnabled = true;
            this.cboServerUrl.Location = new Point(8, 24);
            this.cboServerUrl.Name = "cboServerUrl";
            this.cboServerUrl.Size = new Size(576, 21);
            this.cboServerUrl.TabIndex = 82;
            this.cboServerUrl.SelectedIndexChanged += new EventHandler(this.cboServerUrl_SelectedIndexChanged);
            this.cboServerUrl.TextChanged += new EventHandler(this.cboServerUrl_TextChanged);
            this.cboServerUrl.KeyDown += new KeyEventHandler(this.cboServerUrl_KeyDown);
            // 
            // txtServerName
            // 
            this.txtServerName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtServerName.BackColor = SystemColors.Window;
            this.txtServerName.Enabled = false;
            this.txtServerName.Location = new Point(8, 72);
            this.txtServerName.Name = "txtServerName";
            this.txtServerName.ReadOnly = true;
            this.txtServerName.Size = new Size(672, 20);
            this.txtServerName.TabIndex = 81;
            // 
            // txtLayerDescr
            // 
            this.txtLayerDescr.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtLayerDescr.Enabled = false;
            this.txtLayerDescr.Location = new Point(440, 144);
            this.txtLayerDescr.Multiline = true;
            this.txtLayerDescr.Name = "txtLayerDescr";
            this.txtLayerDescr.ReadOnly = true;
            this.txtLayerDescr.Size = new Size(240, 168);
            this.txtLayerDescr.TabIndex = 84;
            this.txtLayerDescr.Text = "(select a layer to display its description)";
            // 
            // WmsWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(691, 362);
            this.Controls.Add(this.txtLayerDescr);
            this.Controls.Add(this.cboServerUrl);
            this.Controls.Add(this.txtServerName);
            this.Controls.Add(this.lblServerName);
            this.Controls.Add(this.lvLayers);
            this.Controls.Add(this.lblLayers);
            this.Controls.Add(this.btnServerConnect);
            this.Controls.Add(this.lblServerUrl);
            this.Controls.Add(this.panBottom);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WmsWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "WmsWindow";
            this.Load += new EventHandler(this.WmsWindow_Load);
            this.panBottom.ResumeLayout(false);
            this.panBottom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
