/*
 * A dialog that shows the properties of one WMS service and one of its layers. The constructor
 * stores the parent and a display label, which the Load handler uses to build the window title.
 * The caller then passes a layer to LoadWmsInformation, which shows placeholder text, fetches the
 * service capabilities through WmsClient, checks the version and service name, finds the layer by
 * name and fills the read-only boxes and the legend image. Any failure fills the boxes with a
 * localized "not found" text and offers Retry or Cancel, repeating the whole fetch on Retry. The
 * resize handler chooses how the legend image is scaled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Web.Script.Serialization;
using dortavel.geodesy.drawing;

using System.Xml.Serialization;

namespace dortavel.geodesy.drawing
{
    /// <summary>
	/// Window displaying the properties of a WMS service and of one of its layers.
	/// </summary>
	public partial class WmsInfoWindow : System.Windows.Forms.Form
	{	
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">
		/// Parent window from where the current window is called.
		/// </param>
		/// <param name="layerLabel">
		/// Display name of the WMS layer, shown in the window title.
		/// </param>
		public WmsInfoWindow(Drawing2D parent, string layerLabel)
		{
			InitializeComponent();
			// Only the label is read back here, by the Load handler; the parent is stored but not
			// used elsewhere in this class.
			_parent = parent;
			_layerLabel = layerLabel;
		}


        private Drawing2D _parent;      // parent window
        /// <summary>
        /// Stays null until LoadWmsInformation is called; the name and title used to match and
        /// label the layer come from it.
        /// </summary>
        private Drawing2D.WmsLayer _layer;	// WmsLayer object (URL and name of WMS service and layer)
        /// <summary>
        /// An empty label leaves the designer's window title in place.
        /// </summary>
        private string _layerLabel = "";	// label of the current WMS layer (display name)
        

        
        
        /// <summary>
        /// Loads and displays in the WMS information window the selected WMS layer's properties.
        /// </summary>
        /// <param name="layer">
        /// WmsLayer object giving the URL and the name of the WMS service.
        /// </param>
        internal void LoadWmsInformation(Drawing2D.WmsLayer layer)
        {
            bool retry;

            _layer = layer;

            // initial values
            txtServerUrl.Text = _layer.WmsUrl;
            txtLayerName.Text = _layer.Title;
            
            // Placeholder text that stays visible while the capabilities request runs, and is
            // replaced on success or failure.
            txtServerDescr.Text = Drawing2D.LangResx.GetString("wmsi_msgReading", Drawing2D.LangCulture);
            txtLayerDescr.Text =  Drawing2D.LangResx.GetString("wmsi_msgReading", Drawing2D.LangCulture);

            Cursor = Cursors.WaitCursor;
            // Pumps pending messages so the placeholders and wait cursor are painted before the
            // blocking request starts.
            Application.DoEvents();

            do
            {
                // Reset on every pass, so the loop repeats only when the user picks Retry again.
                retry = false;

                try
                {
                    WmsClient wmsClient = new WmsClient(_layer.WmsUrl);
                    WmsCapabilities wmsCapabilities = wmsClient.Capabilities;
                    WmsLayer wmsLayer = null;

                    if (wmsCapabilities != null)
                    {
                        // no WMS version 1.x
                        if(wmsCapabilities.WmsVersion.StartsWith("1.") == false)
                        {
                            // Exception messages thrown in this block are resource keys; the catch
                            // block looks them up to show a localized error. A version such as
                            // "1.3.0" passes, while "2.0" fails.
                            throw new Exception("wms_msgVersionError");
                        }

                        // no WMS
                        if (wmsCapabilities.ServiceName.CompareTo("WMS") != 0 && wmsCapabilities.ServiceName.CompareTo("OGC:WMS") != 0)
                        {
                            // The service name must match "WMS" or "OGC:WMS" exactly, including
                            // case.
                            throw new Exception("wms_msgNameError");
                        }

                        // else, valid WMS: search the required layer
                        foreach (WmsLayer lay in wmsCapabilities.Layers)
                        {
                            // The first layer whose Name matches wins; later layers with the same
                            // name are ignored.
                            if (lay.Name.CompareTo(_layer.Name) == 0)
                            {
                                wmsLayer = lay;
                                break;
                            }
                        }

                        // not found: leave
                        if (wmsLayer == null)
                        {
                            throw new Exception("wmsi_msgLayerNotFound");
                        }

                        // write the WMS service properties
                        txtServerUrl.Text = wmsClient.Url;
                        // Each service field falls back to another value when missing or empty:
                        // the title to the service name, and the abstract and contact to a
                        // localized "no info" text.
                        if (wmsClient.Capabilities.ServiceTitle != null && wmsClient.Capabilities.ServiceTitle != "")
                        {
                            txtServerName.Text = wmsClient.Capabilities.ServiceTitle;
                        }
                        else
                        {
                            txtServerName.Text = wmsClient.Capabilities.ServiceName;
                        }
                        if (wmsClient.Capabilities.ServiceAbstract != null && wmsClient.Capabilities.ServiceAbstract != "")
                        {
                            txtServerDescr.Text = wmsClient.Capabilities.ServiceAbstract;
                        }
                        else
                        {
                            txtServerDescr.Text = Drawing2D.LangResx.GetString("wmsi_msgNoInfo", Drawing2D.LangCulture);
                        }
                        if (wmsClient.Capabilities.ServiceContactOrg != null && wmsClient.Capabilities.ServiceContactOrg != "")
                        {
                            txtServerContact.Text = wmsClient.Capabilities.ServiceContactOrg;
                        }
                        else
                        {
                            txtServerContact.Text = Drawing2D.LangResx.GetString("wmsi_msgNoInfo", Drawing2D.LangCulture);
                        }

                        // write the WMS layer properties
                        if (wmsLayer.Title != null && wmsLayer.Title != "")
                        {
                            txtLayerName.Text = wmsLayer.Title;
                        }
                        else
                        {
                            // Falls back to the title the caller supplied with the layer.
                            txtLayerName.Text = _layer.Title;
                        }
                        if (wmsLayer.Abstract != null && wmsLayer.Abstract != "")
                        {
                            txtLayerDescr.Text = wmsLayer.Abstract;
                        }
                        else
                        {
                            txtLayerDescr.Text = Drawing2D.LangResx.GetString("wmsi_msgNoInfo", Drawing2D.LangCulture);
                        }

                        // layer bounding box coordinates
                        double[] bbox = wmsLayer.GetSwissBoundingBox();
                        if (bbox != null)
                        {
                            // Shows the four values as "[0] / [1]  -  [2] / [3]" with one decimal
                            // each, so {10.04, 20, 30, 40} becomes "10.0 / 20.0  -  30.0 / 40.0".
                            txtLayerBbox.Text = bbox[0].ToString("0.0") + " / " + bbox[1].ToString("0.0")
                                + "  -  " + bbox[2].ToString("0.0") + " / " + bbox[3].ToString("0.0");
                        }
                        else
                        {
                            txtLayerBbox.Text = Drawing2D.LangResx.GetString("wmsi_msgNoInfo", Drawing2D.LangCulture);
                        }

                        // legend
                        try
                        {
                            // {LANG} is replaced by the lowercase two-letter language code of the
                            // UI culture, for example "de". Any error here is swallowed, so a
                            // missing legend does not discard the fields already filled.
                            picLegend.Load(wmsLayer.LegendUrl.Replace("{LANG}", Drawing2D.LangCulture.TwoLetterISOLanguageName.ToLowerInvariant()));
                            // Runs the size-mode choice for the newly loaded image, since loading
                            // does not raise Resize.
                            picLegend_Resize(picLegend, null);
                        }
                        catch(Exception)
                        {
                        }
                    }
                    else
                    {
                        throw new Exception("wms_msgConnectionError");
                    }

                }
                catch (Exception ex)
                {
                    // Any failure in the block lands here. The server URL and layer name keep
                    // whatever value they last had, and the legend is cleared.
                    txtServerName.Text = Drawing2D.LangResx.GetString("wmsi_msgNotFound", Drawing2D.LangCulture);
                    txtServerDescr.Text = Drawing2D.LangResx.GetString("wmsi_msgNotFound", Drawing2D.LangCulture);
                    txtServerContact.Text = Drawing2D.LangResx.GetString("wmsi_msgNotFound", Drawing2D.LangCulture);
                    txtLayerDescr.Text = Drawing2D.LangResx.GetString("wmsi_msgNotFound", Drawing2D.LangCulture);
                    txtLayerBbox.Text = Drawing2D.LangResx.GetString("wmsi_msgNotFound", Drawing2D.LangCulture);
                    picLegend.Image = null;

                    string errorMess = "wms_msgConnectionError";
                    // Only messages starting with "wms_msg", and the layer-not-found key, are used
                    // as resource keys. Any other exception, such as a network or parse error, shows
                    // the generic connection error.
                    if(ex.Message.StartsWith("wms_msg") || ex.Message == "wmsi_msgLayerNotFound")
                    {
                        errorMess = ex.Message;
                    }

                    // Retry repeats the whole fetch. Cancel leaves the loop with the "not found"
                    // texts shown.
                    if(MessageBox.Show(this, Drawing2D.LangResx.GetString(errorMess, Drawing2D.LangCulture),
                        Drawing2D.LangResx.GetString("wms_msgError", Drawing2D.LangCulture),
                        MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry)
                    {
                        retry = true;
                    }
                }
            } while (retry);

            // Restored only after the loop ends, so the wait cursor stays on through every retry.
            Cursor = Cursors.Default;
        }        



        
        private void picLegend_Resize(object sender, EventArgs e)
        {
            // With no image the size mode is left unchanged.
            if(picLegend.Image != null)
            {
                // Zoom is used when the image is larger than the box in either dimension;
                // otherwise the image is shown centered at its natural size. A 300x150 image in a
                // 272x200 box is too wide, so it is zoomed.
                if (picLegend.Image.Width > picLegend.Width || picLegend.Image.Height > picLegend.Height)
                    picLegend.SizeMode = PictureBoxSizeMode.Zoom;
                else
                    picLegend.SizeMode = PictureBoxSizeMode.CenterImage;
            }
        }
        
        private void WmsInfoWindow_Load(object sender, EventArgs e)
        {
            Drawing2D.UpdateUI(this);
            
            if(_layerLabel != "")
            {
                // The title becomes the localized window caption, then ": ", then the layer label.
                Text = Drawing2D.LangResx.GetString("wmsi_WmsInfoWindow", Drawing2D.LangCulture) + ": " + _layerLabel;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // In the designer this button is both the AcceptButton and the CancelButton, so Enter
            // and Esc also close the window, with a DialogResult of OK.
            this.Close();
        }
    }
}
