/*
 * Hosts a drawing control inside a dockable window and keeps it in step with the main form's file
 * windows. On load it subscribes to the control's events and records the parent's active file
 * window. When first shown, it binds every opened file window to the control, shows the recorded
 * one and applies the project display settings. On closing, it writes those settings back to the
 * parent and unbinds the file windows. Control events, context-menu commands and file drops are
 * routed to the parent form or to the docking library.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace dortavel.geodesy.geosuite
{
    /// <summary>
    /// Dockable content window that owns the single drawing control and relays its events to the
    /// parent MainForm.
    /// </summary>
    public class CadWindow : DockContent
    {
        /// <summary>
        /// Dock state restored when the pin is checked again. It is updated only when unpinning
        /// from a non-floating state, so a float never overwrites it.
        /// </summary>
        private DockState _previousDockState = DockState.Document;
        private MainForm _parent;
        /// <summary>
        /// Captured in Load and used by LoadOpenedFiles to decide which file's view is shown first.
        /// </summary>
        private FileWindow _previousActiveFile;
        private IContainer components;
        internal ContextMenuStrip ctxtMnuCad;
        private ToolStripMenuItem mnuCtxtCadRefresh;
        private ToolStripSeparator mnuCtxtCadSep0;
        private ToolStripMenuItem mnuCtxtCadClose;
        private ToolStripSeparator mnuCtxtCadSep2;
        private ToolStripMenuItem mnuCtxtCadTabH;
        private ToolStripMenuItem mnuCtxtCadTabV;
        private ToolStripMenuItem mnuCtxtCadTabMove;
        /// <summary>
        /// Drawing control filling the window. All view, export and settings calls in this class
        /// delegate to it.
        /// </summary>
        private drawing.Drawing2D cadView;
        private ToolStripMenuItem mnuCtxtCadExport;
        private ToolStripMenuItem mnuCtxtCadOptions;
        private ToolStripSeparator mnuCtxtCadSep4;

        public CadWindow(MainForm parent)
        {
            _parent = parent;
            InitializeComponent();
        }

        private void CadWindow_Load(object sender, EventArgs e)
        {
            // Control event handlers are attached here rather than in InitializeComponent.
            cadView.PinStateChanged += new drawing.Drawing2D.PinStateChangedEventHandler(cadView_PinStateChanged);
            cadView.FileTabOpen += new drawing.Drawing2D.FileTabOpenEventHandler(cadView_FileTabOpen);
            cadView.SelectionChanged += new drawing.Drawing2D.SelectionChangedEventHandler(cadView_SelectionChanged);
            cadView.FileLineSelectionRequest += new drawing.Drawing2D.FileLineSelectionRequestEventHandler(cadView_FileLineSelectionRequest);
            cadView.DortavelClick += new drawing.Drawing2D.DortavelClickEventHandler(cadView_DortavelClick);
            MainForm.UpdateUI(this);
            // InitializeComponent assigns ctxtMnuCad to both ContextMenuStrip and
            // TabPageContextMenuStrip. Clearing the first leaves the menu available only from the
            // tab.
            this.ContextMenuStrip = null;
            this._previousActiveFile = this._parent.GetActiveFileWindow();
            this.Shown += new EventHandler(CadWindow_Shown);
        }

        private void CadWindow_Shown(object sender, EventArgs e)
        {
            this.LoadOpenedFiles();
            this._parent.ResetDrawingExtents = false;
            // ResetDrawingExtents was already consumed by LoadOpenedFiles, so it is cleared before
            // settings are applied. Later loads then do not reset extents unless the parent sets
            // the flag again.
            this.SetDisplaySettings(this._parent.ProjectDrawingSettings, false);
        }

        /// <summary>
        /// Binds each opened file window to the control, then shows the previously active file. The
        /// parent's ResetDrawingExtents flag is passed for both of the last two arguments.
        /// </summary>
        internal void LoadOpenedFiles()
        {
            foreach (FileWindow fileWindow in this._parent.GetOpenedFiles())
            {
                fileWindow.BindToCadView(this.cadView);
            }
            if (this._previousActiveFile != null)
            {
                this.cadView.ShowView(this._previousActiveFile, false, this._parent.ResetDrawingExtents, this._parent.ResetDrawingExtents);
            }
        }

        internal void ShowGeneralOptions()
        {
            this.cadView.ShowGeneralOptions();
        }

        /// <summary>
        /// When no node is checked in the control, falls back to the parent's last file window,
        /// skipping it if it is null or disposed. Only the third flag is passed as true.
        /// </summary>
        private void CadWindow_Activated(object sender, EventArgs e)
        {
            if (this.cadView.GetCheckedNodes(null, true).Length == 0)
            {
                FileWindow lastFileWindow = this._parent.GetLastFileWindow();
                if ((lastFileWindow != null) && (lastFileWindow.IsDisposed == false))
                {
                    this.cadView.ShowView(lastFileWindow, false, true, false);
                }
            }
        }

        private void CadWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings are read from the control before the file windows are unbound from it.
            this._parent.ProjectDrawingSettings = this.GetDisplaySettings();
            this.cadView.SaveViewSettings();
            foreach (FileWindow fileWindow in this._parent.GetOpenedFiles())
            {
                fileWindow.BindToCadView(null);
            }
            // Restore is flagged only when the close reason is something other than UserClosing,
            // such as an application or Windows shutdown.
            Properties.Settings.Default.GraphicalViewRestore = e.CloseReason != CloseReason.UserClosing;
        }

        /// <summary>
        /// A floating host form is made resizable and given this window's icon. The pin button is
        /// checked in every state except Float. The dock state is persisted unless it is Hidden or
        /// Unknown.
        /// </summary>
        private void CadWindow_DockStateChanged(object sender, EventArgs e)
        {
            if (base.DockState == DockState.Float)
            {
                base.FloatPane.FindForm().FormBorderStyle = FormBorderStyle.Sizable;
                base.FloatPane.FindForm().Icon = Icon;
            }
            cadView.SetPinBtnCheckState(!(base.DockState == DockState.Float));
            if (base.DockState != DockState.Hidden && base.DockState != DockState.Unknown) //donot save state if the form is hidden or unknown
            {
                Properties.Settings.Default.GraphicalViewDock = base.DockState;
            }
        }

        private void CadWindow_VisibleChanged(object sender, EventArgs e)
        {
            _parent.mnuViewCad.Checked = this.Visible;
            _parent.tsViewCad.Checked = this.Visible;
            _parent.mnuToolsGraphicalOptions.Visible = this.Visible;
        }

        private void CadWindow_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs only while this window is activated. For DockRight it stores the panel's
        /// DockRightPortion, truncated to int. In right auto-hide it stores the non-zero width and
        /// also applies it as the portion.
        /// </summary>
        private void CadWindow_SizeChanged(object sender, EventArgs e)
        {
            if (this.IsActivated)
            {
                if (base.DockState == DockState.DockRight)
                {
                    Properties.Settings.Default.DockCadSize = (int)base.DockPanel.DockRightPortion;
                }
                else if ((base.DockState == DockState.DockRightAutoHide) && (this.Width > 0))
                {
                    Properties.Settings.Default.DockCadSize = this.Width;
                    base.DockPanel.DockRightPortion = this.Width;
                }
                this.cadView.Redraw();
            }
        }

        /// <summary>
        /// Creates a new pane for this content, either inside the container's float window or in
        /// its dock state. The pane is then docked beside previousPane with the given alignment and
        /// proportion. Returns null when the container is null.
        /// </summary>
        private DockPane DockTo(INestedPanesContainer container, DockPane previousPane, DockAlignment alignment, double proportion)
        {
            if (container != null)
            {
                DockPane pane;
                if (container.IsFloat)
                {
                    pane = base.DockPanel.Theme.Extender.DockPaneFactory.CreateDockPane(base.DockHandler.Content, (FloatWindow)container, true);
                }
                else
                {
                    pane = base.DockPanel.Theme.Extender.DockPaneFactory.CreateDockPane(base.DockHandler.Content, container.DockState, true);
                }
                pane.DockTo(container, previousPane, alignment, proportion);
                return pane;
            }
            return null;
        }

        public drawing.Drawing2D GetDrawingControl()
        {
            return this.cadView;
        }

        internal void RedrawAll()
        {
            this.cadView.Redraw();
        }

        internal void AddFile(FileWindow fileWindow)
        {
            fileWindow.BindToCadView(cadView);
        }

        internal void AddFile(string drawingfile, string viewLabel, bool visible)
        {
            this.cadView.AddView(drawingfile, viewLabel, visible, null);
        }

        internal void AddFile(string drawingfile, string viewLabel, bool visible, string linkedViewName)
        {
            this.cadView.AddView(drawingfile, viewLabel, visible, linkedViewName);
        }

        /// <summary>
        /// Looks up the view belonging to the form and selects it in the control's legend.
        /// </summary>
        internal void SelectViewInLegend(Form fileWindow)
        {
            cadView.SelectViewInLegend(cadView.GetView(fileWindow));
        }

        /// <summary>
        /// With visible true, shows the form's view with the given flags and selects it in the
        /// legend. Otherwise the view is only hidden.
        /// </summary>
        internal void ShowView(Form fileWindow, bool visible, bool hideDortavelLayers, bool zoomAll, bool autoScale)
        {
            drawing.View view = cadView.GetView(fileWindow);
            if (visible)
            {
                cadView.ShowView(view, hideDortavelLayers, zoomAll, autoScale);
                cadView.SelectViewInLegend(view);
            }
            else
            {
                cadView.HideView(view);
            }
        }

        internal double[] GetCenterCoords()
        {
            return cadView.GetCenterCoords();
        }

        internal double GetScale()
        {
            return cadView.GetScale();
        }

        internal void ExportToFile(string filename)
        {
            this.cadView.ExportToFile(filename);
        }

        internal void PrintToPdf(string filename, bool openPdfFile)
        {
            cadView.PrintToPdf(filename, openPdfFile);
        }

        internal void ShowPageSetup()
        {
            cadView.ShowPageSetup();
        }

        public drawing.DisplaySettings GetDisplaySettings()
        {
            return cadView.GetDisplaySettings();
        }

        public void SetDisplaySettings(drawing.DisplaySettings settings, bool restoreDuplicates)
        {
            cadView.SetDisplaySettings(settings, restoreDuplicates);
        }

        public void SetQueryResultTopMost(bool topMost)
        {
            cadView.SetQueryResultTopMost(topMost);
        }

        #region "CadControl events"
        /// <summary>
        /// Toggles between floating and the remembered dock state. Example: docked right and
        /// unpinned, the state is stored as DockRight and the window floats. Pinning again shows it
        /// at DockRight.
        /// </summary>
        private void cadView_PinStateChanged(object sender, drawing.PinStateEventArgs e)
        {
            if (e.PinState)
            {
                this.Show(_parent.dockPanel, _previousDockState);
            }
            else
            {
                if (base.DockState != DockState.Float)
                {
                    this._previousDockState = base.DockState;
                }
                this.Show(_parent.dockPanel, DockState.Float);
            }
        }

        /// <summary>
        /// The control supplies a window handle, and the parent activates the matching window.
        /// </summary>
        private void cadView_FileTabOpen(object sender, drawing.FileTabOpenEventArgs e)
        {
            _parent.ActivateWindow(e.WindowHandle);
        }

        private void cadView_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the About dialog modally on its team view, then returns focus to the parent form.
        /// </summary>
        private void cadView_DortavelClick(object sender, drawing.DortavelClickEventArgs e)
        {
            About about = new About(_parent);
            about.ShowTeam();
            about.ShowDialog(this);
            _parent.Focus();
        }

        /// <summary>
        /// Finds the target file window by handle first and by name as a fallback. Nothing happens
        /// if neither lookup finds one.
        /// </summary>
        private void cadView_FileLineSelectionRequest(object sender, drawing.FileLineSelectionEventArgs e)
        {
            FileWindow f = _parent.GetFileWindowByHandle(e.FileWindowHandle);
            if (f == null)
            {
                f = _parent.GetFileWindow(e.FileWindowName);
            }
            if (f != null)
            {
                List<int> lstIds = new List<int>();
                // Collects the entity ids in the order the control reports them.
                for (int i = 0; i < e.SelectedEntities.Length; i++)
                {
                    lstIds.Add(e.SelectedEntities[i].entity.id);
                }
                f.SetSelection(lstIds.ToArray(), true, true, false);
            }
        }
        #endregion

        #region "Context menu events"
        private void mnuCtxtCadRefresh_Click(object sender, EventArgs e)
        {
            cadView.Redraw();
        }

        private void mnuCtxtCadClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Splits off a new pane below the current one, taking half of it. Any exception is
        /// swallowed, and layout is resumed either way.
        /// </summary>
        private void mnuCtxtCadTabH_Click(object sender, EventArgs e)
        {
            base.DockPanel.SuspendLayout();
            base.SuspendLayout();
            try
            {
                DockTo(base.DockHandler.Pane.NestedPanesContainer, base.DockHandler.Pane, DockAlignment.Bottom, 0.5);
            }
            catch (Exception)
            {
            }
            base.DockPanel.ResumeLayout();
            base.ResumeLayout();
        }

        /// <summary>
        /// Same as the horizontal split, but the new pane is placed to the right.
        /// </summary>
        private void mnuCtxtCadTabV_Click(object sender, EventArgs e)
        {
            base.DockPanel.SuspendLayout();
            base.SuspendLayout();
            try
            {
                DockTo(base.DockHandler.Pane.NestedPanesContainer, base.DockHandler.Pane, DockAlignment.Right, 0.5);
            }
            catch (Exception)
            {
            }
            base.DockPanel.ResumeLayout();
            base.ResumeLayout();
        }

        private void mnuCtxtCadMove_Click(object sender, EventArgs e)
        {
            base.DockPanel.SuspendLayout();
            base.SuspendLayout();
            try
            {
                // Docks this content with Fill into the pane of the previously active content. The
                // index is one less than the active pane's content count.
                base.DockHandler.DockTo(base.DockHandler.PreviousActive.DockHandler.Pane, DockStyle.Fill, base.DockHandler.PreviousActive.DockHandler.DockPanel.ActivePane.Contents.Count - 1);
            }
            catch (Exception)
            {
            }
            base.DockPanel.ResumeLayout();
            base.ResumeLayout();
            Refresh();
        }

        /// <summary>
        /// Export mirrors the enabled state of the control's export button. Tab-group items appear
        /// only with more than one MDI child. The two split items show when this pane has no
        /// previous nested pane, and the move item only when it has one, so they never appear
        /// together.
        /// </summary>
        private void ctxtMnuCad_Opening(object sender, CancelEventArgs e)
        {
            mnuCtxtCadExport.Enabled = cadView.btnExport.Enabled;
            mnuCtxtCadSep4.Visible = this._parent.MdiChildren.Length > 1;
            mnuCtxtCadTabH.Visible = this._parent.MdiChildren.Length > 1 && this.DockHandler.Pane.NestedDockingStatus.PreviousPane == null;
            mnuCtxtCadTabV.Visible = this._parent.MdiChildren.Length > 1 && this.DockHandler.Pane.NestedDockingStatus.PreviousPane == null;
            mnuCtxtCadTabMove.Visible = this._parent.MdiChildren.Length > 1 && this.DockHandler.Pane.NestedDockingStatus.PreviousPane != null;
        }
        #endregion

        internal void ShowStatusStrip(bool visible)
        {
            cadView.ShowStatusStrip(visible);
        }

        private void mnuCtxtCadOptions_Click(object sender, EventArgs e)
        {
            ShowGeneralOptions();
        }

        private void mnuCtxtCadExport_Click(object sender, EventArgs e)
        {
            cadView.ShowExportDialog();
        }

        /// <summary>
        /// Accepts only file-drop data, and only when the DragDrop setting is on.
        /// </summary>
        private void cadView_DragEnter(object sender, DragEventArgs e)
        {
            if (Properties.Settings.Default.DragDrop)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                {
                    e.Effect = DragDropEffects.All;
                }
            }
        }

        private void cadView_DragDrop(object sender, DragEventArgs e)
        {
            if (Properties.Settings.Default.DragDrop)
            {
                // The count is taken before opening, so it reflects files that were open before
                // the drop.
                int fileopen = _parent.GetOpenedFilesCount();
                List<FileWindow> fInviews = new List<FileWindow>();
                string[] FileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Opens each dropped path through the parent. Only non-null, non-disposed windows
                // are kept.
                foreach (string FileName in FileNames)
                {
                    FileWindow fw = _parent.OpenFile(FileName);
                    if (fw != null && !fw.IsDisposed)
                        fInviews.Add(fw);
                }
                Activate();
                for (int i = 0; i < fInviews.Count; i++)
                {
                    // Only the last file is zoomed and auto-scaled, and only if nothing was open
                    // before. Example: dropping 3 files with 0 open shows the first two plainly
                    // and zooms to the third. With 2 already open, none are zoomed.
                    ShowView(fInviews[i], true, false, i == fInviews.Count - 1 && fileopen == 0 ? true : false, i == fInviews.Count - 1 && fileopen == 0 ? true : false);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the component container, which owns the context menu, then the base window.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the ten-item context menu. It also creates the drawing control with
        /// Program.Options.LangCulture as a fill-docked drop target and wires the window's
        /// lifecycle and docking events. The menu is set both as the window's and the tab's context
        /// menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CadWindow));
            this.ctxtMnuCad = new ContextMenuStrip(this.components);
            this.mnuCtxtCadRefresh = new ToolStripMenuItem();
            this.mnuCtxtCadOptions = new ToolStripMenuItem();
            this.mnuCtxtCadSep0 = new ToolStripSeparator();
            this.mnuCtxtCadClose = new ToolStripMenuItem();
            this.mnuCtxtCadSep2 = new ToolStripSeparator();
            this.mnuCtxtCadExport = new ToolStripMenuItem();
            this.mnuCtxtCadSep4 = new ToolStripSeparator();
            this.mnuCtxtCadTabH = new ToolStripMenuItem();
            this.mnuCtxtCadTabV = new ToolStripMenuItem();
            this.mnuCtxtCadTabMove = new ToolStripMenuItem();
            this.cadView = new drawing.Drawing2D(Program.Options.LangCulture);
            this.ctxtMnuCad.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctxtMnuCad
            // 
            this.ctxtMnuCad.Items.AddRange(new ToolStripItem[] {
                this.mnuCtxtCadRefresh,
                this.mnuCtxtCadOptions,
                this.mnuCtxtCadSep0,
                this.mnuCtxtCadClose,
                this.mnuCtxtCadSep2,
                this.mnuCtxtCadExport,
                this.mnuCtxtCadSep4,
                this.mnuCtxtCadTabH,
                this.mnuCtxtCadTabV,
                this.mnuCtxtCadTabMove});
            this.ctxtMnuCad.Name = "ctxtMnuFileWindow";
            this.ctxtMnuCad.Size = new Size(222, 198);
            this.ctxtMnuCad.Opening += new CancelEventHandler(this.ctxtMnuCad_Opening);
            // 
            // mnuCtxtCadRefresh
            // 
            this.mnuCtxtCadRefresh.Image = Properties.Resources.arrow_double;
            this.mnuCtxtCadRefresh.Name = "mnuCtxtCadRefresh";
            this.mnuCtxtCadRefresh.Size = new Size(221, 22);
            this.mnuCtxtCadRefresh.Text = "Refresh";
            this.mnuCtxtCadRefresh.Click += new EventHandler(this.mnuCtxtCadRefresh_Click);
            // 
            // mnuCtxtCadOptions
            // 
            this.mnuCtxtCadOptions.Image = Properties.Resources.toolbox;
            this.mnuCtxtCadOptions.Name = "mnuCtxtCadOptions";
            this.mnuCtxtCadOptions.Size = new Size(221, 22);
            this.mnuCtxtCadOptions.Text = "Options...";
            this.mnuCtxtCadOptions.Click += new EventHandler(this.mnuCtxtCadOptions_Click);
            // 
            // mnuCtxtCadSep0
            // 
            this.mnuCtxtCadSep0.Name = "mnuCtxtCadSep0";
            this.mnuCtxtCadSep0.Size = new Size(218, 6);
            // 
            // mnuCtxtCadClose
            // 
            this.mnuCtxtCadClose.Image = Properties.Resources.doc_close;
            this.mnuCtxtCadClose.Name = "mnuCtxtCadClose";
            this.mnuCtxtCadClose.Size = new Size(221, 22);
            this.mnuCtxtCadClose.Text = "&Close";
            this.mnuCtxtCadClose.Click += new EventHandler(this.mnuCtxtCadClose_Click);
            // 
            // mnuCtxtCadSep2
            // 
            this.mnuCtxtCadSep2.Name = "mnuCtxtCadSep2";
            this.mnuCtxtCadSep2.Size = new Size(218, 6);
            // 
            // mnuCtxtCadExport
            // 
            this.mnuCtxtCadExport.Image = Properties.Resources.save_as;
            this.mnuCtxtCadExport.Name = "mnuCtxtCadExport";
            this.mnuCtxtCadExport.Size = new Size(221, 22);
            this.mnuCtxtCadExport.Text = "Export...";
            this.mnuCtxtCadExport.Click += new EventHandler(this.mnuCtxtCadExport_Click);
            // 
            // mnuCtxtCadSep4
            // 
            this.mnuCtxtCadSep4.Name = "mnuCtxtCadSep4";
            this.mnuCtxtCadSep4.Size = new Size(218, 6);
            // 
            // mnuCtxtCadTabH
            // 
            this.mnuCtxtCadTabH.Image = Properties.Resources.application_tilev;
            this.mnuCtxtCadTabH.Name = "mnuCtxtCadTabH";
            this.mnuCtxtCadTabH.Size = new Size(221, 22);
            this.mnuCtxtCadTabH.Text = "New horizontal tab group";
            this.mnuCtxtCadTabH.Click += new EventHandler(this.mnuCtxtCadTabH_Click);
            // 
            // mnuCtxtCadTabV
            // 
            this.mnuCtxtCadTabV.Image = Properties.Resources.application_tileh;
            this.mnuCtxtCadTabV.Name = "mnuCtxtCadTabV";
            this.mnuCtxtCadTabV.Size = new Size(221, 22);
            this.mnuCtxtCadTabV.Text = "New vertical tab group";
            this.mnuCtxtCadTabV.Click += new EventHandler(this.mnuCtxtCadTabV_Click);
            // 
            // mnuCtxtCadTabMove
            // 
            this.mnuCtxtCadTabMove.Name = "mnuCtxtCadTabMove";
            this.mnuCtxtCadTabMove.Size = new Size(221, 22);
            this.mnuCtxtCadTabMove.Text = "Move to previous tab group";
            this.mnuCtxtCadTabMove.Click += new EventHandler(this.mnuCtxtCadMove_Click);
            // 
            // cadView
            // 
            this.cadView.AllowDrop = true;
            this.cadView.AutoScroll = true;
            this.cadView.Dock = DockStyle.Fill;
            this.cadView.Location = new Point(0, 0);
            this.cadView.Name = "cadView";
            this.cadView.Size = new Size(816, 543);
            this.cadView.TabIndex = 1;
            this.cadView.DragDrop += new DragEventHandler(this.cadView_DragDrop);
            this.cadView.DragEnter += new DragEventHandler(this.cadView_DragEnter);
            // 
            // CadWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(816, 543);
            this.ContextMenuStrip = this.ctxtMnuCad;
            this.Controls.Add(this.cadView);
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(500, 300);
            this.Name = "CadWindow";
            this.TabPageContextMenuStrip = this.ctxtMnuCad;
            this.Text = "CAD View";
            this.DockStateChanged += new EventHandler(this.CadWindow_DockStateChanged);
            this.Activated += new EventHandler(this.CadWindow_Activated);
            this.FormClosing += new FormClosingEventHandler(this.CadWindow_FormClosing);
            this.Load += new EventHandler(this.CadWindow_Load);
            this.SizeChanged += new EventHandler(this.CadWindow_SizeChanged);
            this.VisibleChanged += new EventHandler(this.CadWindow_VisibleChanged);
            this.Resize += new EventHandler(this.CadWindow_Resize);
            this.ctxtMnuCad.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
