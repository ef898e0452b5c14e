/*
 * Exports and prints the drawing control's content, and translates its user interface. A recursive
 * walk sets localized strings from the resource manager on menus, tool strips, tabs, lists and
 * other controls. File export takes a file name or asks for one, then picks DXF, image or PDF
 * output by extension, and shows a retry prompt when something fails. DXF output writes a layer
 * table from the views, then each layer's content, sized with the current world transform. PDF
 * output renders the map into a bitmap and places it on one page with a title, the scale, grid
 * crosses, a scale bar and edge coordinates.
 */
namespace dortavel.geodesy.drawing
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Drawing.Printing;
	using System.IO;
	using System.Reflection;
	using System.Resources;
	using System.Text;
	using System.Windows.Forms;
	using PdfSharp.Drawing;
	using PdfSharp.Pdf;
	using dortavel.geodesy.drawing.Properties;
	using Image = System.Drawing.Image;

	public partial class Drawing2D : UserControl
	{
		/// <summary>
		/// Walks a control tree and sets each element's text from the language resources. The key
		/// is namePrefix plus the element's Name, looked up under the culture in _language.
		/// Branches match the exact runtime type, so a subclass of a listed type falls to the final
		/// Control branch. Children are visited from last to first before the parent's own text is
		/// set. For example, with prefix "draw_" a button named btnOk looks up "draw_btnOk".
		/// </summary>
		private static void UpdateUIControl(object parentCtrl, string namePrefix)
		{
			string translatedText = null;
			if (parentCtrl.GetType() == typeof(MenuStrip))
			{
				for (int i = ((ToolStrip)parentCtrl).Items.Count - 1; i >= 0; i--)
				{
					Drawing2D.UpdateUIControl(((ToolStrip)parentCtrl).Items[i], namePrefix);
				}
				if (((Control)parentCtrl).Name != "")
				{
					((Control)parentCtrl).Text = Drawing2D.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, Drawing2D._language);
					return;
				}
			}
			else if (parentCtrl.GetType() == typeof(ContextMenuStrip))
			{
				for (int i = ((ToolStrip)parentCtrl).Items.Count - 1; i >= 0; i--)
				{
					// Separators in a context menu are not walked.
					if (((ToolStrip)parentCtrl).Items[i].GetType() != typeof(ToolStripSeparator))
					{
						Drawing2D.UpdateUIControl(((ToolStrip)parentCtrl).Items[i], namePrefix);
					}
				}
				if (((Control)parentCtrl).Name != "")
				{
					((Control)parentCtrl).Text = Drawing2D.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, Drawing2D._language);
					return;
				}
			}
			else if (parentCtrl.GetType() == typeof(ToolStripDropDownButton))
			{
				for (int i = ((ToolStripDropDownItem)parentCtrl).DropDownItems.Count - 1; i >= 0; i--)
				{
					Drawing2D.UpdateUIControl(((ToolStripDropDownItem)parentCtrl).DropDownItems[i], namePrefix);
				}
				if (((ToolStripDropDownItem)parentCtrl).Name != "")
				{
					((ToolStripDropDownItem)parentCtrl).Text = Drawing2D.LangResx.GetString(namePrefix + ((ToolStripDropDownItem)parentCtrl).Name, Drawing2D._language);
					((ToolStripDropDownItem)parentCtrl).ToolTipText = ((ToolStripDropDownItem)parentCtrl).Text;
					return;
				}
			}
			else if (parentCtrl.GetType() == typeof(ToolStripMenuItem))
			{
				for (int i = ((ToolStripDropDownItem)parentCtrl).DropDownItems.Count - 1; i >= 0; i--)
				{
					Drawing2D.UpdateUIControl(((ToolStripDropDownItem)parentCtrl).DropDownItems[i], namePrefix);
				}
				if (((ToolStripMenuItem)parentCtrl).Name != "")
				{
					((ToolStripMenuItem)parentCtrl).Text = Drawing2D.LangResx.GetString(namePrefix + ((ToolStripMenuItem)parentCtrl).Name, Drawing2D._language);
					return;
				}
			}
			else if (parentCtrl.GetType() == typeof(ToolStripPanel))
			{
				for (int i = ((Control)parentCtrl).Controls.Count - 1; i >= 0; i--)
				{
					Drawing2D.UpdateUIControl(((Control)parentCtrl).Controls[i], namePrefix);
				}
				if (((ToolStripPanel)parentCtrl).Name != "")
				{
					((ToolStripPanel)parentCtrl).Text = Drawing2D.LangResx.GetString(namePrefix + ((ToolStripPanel)parentCtrl).Name, Drawing2D._language);
					return;
				}
			}
			else if (parentCtrl.GetType() == typeof(ToolStrip))
			{
				for (int i = ((ToolStrip)parentCtrl).Items.Count - 1; i >= 0; i--)
				{
					// On a plain tool strip, only buttons, drop-down buttons and combo boxes are
					// walked; other item types keep their text.
					if (((ToolStrip)parentCtrl).Items[i].GetType() == typeof(ToolStripButton))
					{
						Drawing2D.UpdateUIControl(((ToolStrip)parentCtrl).Items[i], namePrefix);
					}
					else if (((ToolStrip)parentCtrl).Items[i].GetType() == typeof(ToolStripDropDownButton))
					{
						Drawing2D.UpdateUIControl(((ToolStrip)parentCtrl).Items[i], namePrefix);
					}
					else if (((ToolStrip)parentCtrl).Items[i].GetType() == typeof(ToolStripComboBox))
					{
						Drawing2D.UpdateUIControl(((ToolStrip)parentCtrl).Items[i], namePrefix);
					}
				}
				if (((ToolStrip)parentCtrl).Name != "")
				{
					((ToolStrip)parentCtrl).Text = Drawing2D.LangResx.GetString(namePrefix + ((ToolStrip)parentCtrl).Name, Drawing2D._language);
					return;
				}
			}
			else if (parentCtrl.GetType() == typeof(ToolStripButton))
			{
				if (((ToolStripButton)parentCtrl).Name != "")
				{
					((ToolStripButton)parentCtrl).Text = Drawing2D.LangResx.GetString(namePrefix + ((ToolStripButton)parentCtrl).Name, Drawing2D._language);
					((ToolStripButton)parentCtrl).ToolTipText = ((ToolStripButton)parentCtrl).Text;
					return;
				}
			}
			else if (parentCtrl.GetType() == typeof(ToolStripComboBox))
			{
				if (((ToolStripComboBox)parentCtrl).Name != "")
				{
					((ToolStripComboBox)parentCtrl).ToolTipText = Drawing2D.LangResx.GetString(namePrefix + ((ToolStripComboBox)parentCtrl).Name, Drawing2D._language);
					return;
				}
			}
			else if (parentCtrl.GetType() == typeof(TabControl))
			{
				// The tab control gets no text of its own here; only its pages are walked.
				for (int i = ((TabControl)parentCtrl).TabPages.Count - 1; i >= 0; i--)
				{
					Drawing2D.UpdateUIControl(((TabControl)parentCtrl).TabPages[i], namePrefix);
				}
			}
			else if (parentCtrl.GetType() == typeof(TabPage) || parentCtrl.GetType() == typeof(GroupBox))
			{
				for (int i = ((Control)parentCtrl).Controls.Count - 1; i >= 0; i--)
				{
					Drawing2D.UpdateUIControl(((Control)parentCtrl).Controls[i], namePrefix);
				}
				if (((Control)parentCtrl).Name != null)
				{
					((Control)parentCtrl).Text = Drawing2D.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, Drawing2D._language);
					return;
				}
			}
			else if (parentCtrl.GetType() == typeof(Panel))
			{
				for (int i = ((Panel)parentCtrl).Controls.Count - 1; i >= 0; i--)
				{
					Drawing2D.UpdateUIControl(((Panel)parentCtrl).Controls[i], namePrefix);
				}
			}
			else if (parentCtrl.GetType() == typeof(ListBox))
			{
				// List entries are translated by position. Entry i uses the key prefix + Name + i,
				// so entry 2 of a list named lstMode reads "<prefix>lstMode2". Entries without a
				// resource keep their text.
				for (int i = ((ListBox)parentCtrl).Items.Count - 1; i >= 0; i--)
				{
					if (((Control)parentCtrl).Name != "")
					{
						translatedText = Drawing2D.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name + i.ToString(), Drawing2D._language);
						if (translatedText != null)
						{
							((ListBox)parentCtrl).Items[i] = translatedText;
						}
					}
				}
			}
			else if (parentCtrl.GetType() == typeof(ComboBox))
			{
				for (int i = ((ComboBox)parentCtrl).Items.Count - 1; i >= 0; i--)
				{
					if (((Control)parentCtrl).Name != "")
					{
						translatedText = Drawing2D.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name + i.ToString(), Drawing2D._language);
						if (translatedText != null)
						{
							((ComboBox)parentCtrl).Items[i] = translatedText;
						}
					}
				}
			}
			else if (parentCtrl.GetType() == typeof(ListView))
			{
				// ListView columns go through the ColumnHeader branch below, and then the view's
				// context menu is walked.
				for (int i = ((ListView)parentCtrl).Columns.Count - 1; i >= 0; i--)
				{
					Drawing2D.UpdateUIControl(((ListView)parentCtrl).Columns[i], namePrefix);
				}
				if (((Control)parentCtrl).ContextMenuStrip != null)
				{
					Drawing2D.UpdateUIControl(((Control)parentCtrl).ContextMenuStrip, namePrefix);
				}
			}
			else if (!(parentCtrl.GetType() == typeof(ColumnHeader)))
			{
				// Any other object is handled as a Control. Text boxes and separators are left
				// alone, and a missing resource keeps the current text.
				if (parentCtrl.GetType() != typeof(TextBox) && parentCtrl.GetType() != typeof(ToolStripSeparator))
				{
					if (((Control)parentCtrl).Name != "")
					{
						translatedText = Drawing2D.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, Drawing2D._language);
						if (translatedText != null)
						{
							((Control)parentCtrl).Text = translatedText;
						}
					}
					if (((Control)parentCtrl).ContextMenuStrip != null)
					{
						Drawing2D.UpdateUIControl(((Control)parentCtrl).ContextMenuStrip, namePrefix);
					}
				}
			}
			else if (((ColumnHeader)parentCtrl).Tag != null)
			{
				// Column headers use their Tag, not a Name, as the resource key, and are skipped
				// when Tag is null.
				translatedText = Drawing2D.LangResx.GetString(namePrefix + ((ColumnHeader)parentCtrl).Tag.ToString(), Drawing2D._language);
				if (translatedText != null)
				{
					((ColumnHeader)parentCtrl).Text = translatedText;
				}
			}
		}

		public Color GetDrawingBackColor()
		{
			return this.picDraw.BackColor;
		}

		public string GetInstallDir()
		{
			string result = null;
			try
			{
				// Returns the entry assembly's folder with a trailing separator; any exception
				// during the lookup leaves the result null.
				result = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + Path.DirectorySeparatorChar;
			}
			catch (Exception)
			{
			}
			return result;
		}

		public void ShowGeneralOptions()
		{
			this.btnOptions_Click(this, null);
		}

		public void ShowStatusStrip(bool visible)
		{
			this.sStrip.Visible = visible;
		}

		public void ShowExportDialog()
		{
			this.btnExport_Click(this, null);
		}

		/// <summary>
		/// Exports every view and layer; a null filename makes the inner method ask for a file.
		/// </summary>
		public void ExportToFile(string filename)
		{
			this.ExportToFile(filename, null, null);
		}

		/// <summary>
		/// With no filename, a save dialog asks for one and stores the chosen filter index in the
		/// user settings; cancelling ends the export. The extension, compared case-insensitively,
		/// then picks PDF, DXF or image output. An unknown extension offers Retry, which reopens
		/// the dialog. An exception during export shows the error with the file name, and Retry
		/// repeats the export to the same file. Each retry is a recursive call.
		/// </summary>
		private void ExportToFile(string filename, View exportView, Layer exportLayer)
		{
			if (filename == null)
			{
				System.Windows.Forms.SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.Title = Drawing2D._langResx.GetString("draw_msgExportTitle", Drawing2D._language);
				// The DXF filter comes first, so FilterIndex 1 selects it; the stored index is
				// reapplied on the next export.
				saveFileDialog.Filter = Drawing2D._langResx.GetString("draw_msgExportFilterDxf", Drawing2D._language) + "|" + Drawing2D._langResx.GetString("draw_msgExportFilter", Drawing2D._language);
				saveFileDialog.FilterIndex = Settings.Default.LastExportFormat;
				saveFileDialog.RestoreDirectory = true;
				saveFileDialog.OverwritePrompt = true;
				if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					filename = saveFileDialog.FileName;
					Settings.Default.LastExportFormat = saveFileDialog.FilterIndex;
					Settings.Default.Save();
				}
				else
				{
					return;
				}
			}
			// Path.GetExtension includes the dot, so ".pdf" and ".PDF" both match below.
			string extension = Path.GetExtension(filename);
			try
			{
				if (extension.ToUpperInvariant() == ".PDF")
				{
					// The PDF is sized to the map, not to the printer paper. A clone of the page
					// settings gets margins of 150 and a paper size in hundredths of an inch. For
					// a 200 m wide extent at scale 0.001, widthMm is 200 * 1000 * 0.001 = 200, and
					// 200 * 10 / 2.54 + 300 gives about 1087, a page near 10.9 inches wide.
					PageSettings pageSettings = (PageSettings)this._pageSettings.Clone();
					PointD lowerLeft = null;
					PointD upperRight = null;
					this.GetCurrentMapExtents(ref lowerLeft, ref upperRight);
					double widthMm = (upperRight.X - lowerLeft.X) * 1000.0 * (double)this.scale;
					double heightMm = (upperRight.Y - lowerLeft.Y) * 1000.0 * (double)this.scale;
					pageSettings.Margins = new System.Drawing.Printing.Margins(150, 150, 150, 150);
					// Landscape is cleared so the computed width and height are used as given.
					pageSettings.Landscape = false;
					pageSettings.PaperSize = new PaperSize("GeoSuite export", Convert.ToInt32(widthMm * 10.0 / 2.54 + (double)pageSettings.Margins.Left + (double)pageSettings.Margins.Right), Convert.ToInt32(heightMm * 10.0 / 2.54 + (double)pageSettings.Margins.Top + (double)pageSettings.Margins.Bottom));
					this.PrintToPdf(filename, exportView, exportLayer, false, pageSettings, 100f);
				}
				else if (extension.ToUpperInvariant() == ".DXF")
				{
					this.ExportToDxf(filename, exportView, exportLayer);
				}
				else if (extension.ToUpperInvariant() == ".JPG" || extension.ToUpperInvariant() == ".PNG")
				{
					// JPG and PNG output gets only the file name, not the view or layer.
					this.SaveToImagefile(filename);
				}
				else if (MessageBox.Show(this, Drawing2D._langResx.GetString("draw_msgExportFormatError", Drawing2D._language), Drawing2D._langResx.GetString("draw_msgExportTitle", Drawing2D._language), MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
				{
					this.ExportToFile(null, exportView, exportLayer);
				}
			}
			catch (Exception)
			{
				if (MessageBox.Show(this, Drawing2D._langResx.GetString("draw_msgExportError", Drawing2D._language).Replace("{FILE}", filename), Drawing2D._langResx.GetString("draw_msgExportTitle", Drawing2D._language), MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) == DialogResult.Retry)
				{
					this.ExportToFile(filename, exportView, exportLayer);
				}
			}
		}

		/// <summary>
		/// Writes an ASCII DXF file as pairs of lines: a group code followed by its value. The
		/// LAYER table in the TABLES section is filled by each view, or by exportView alone. After
		/// that, every matching layer writes its content with the view it belongs to and the page
		/// size of one pixel. On error, the writer and stream are closed and the exception goes
		/// back to ExportToFile, which offers a retry.
		/// </summary>
		private void ExportToDxf(string filename, View exportView, Layer exportLayer)
		{
			Cursor.Current = Cursors.WaitCursor;
			this.pbBackground.Value = 0;
			this.pbBackground.Visible = true;
			FileStream fileStream = null;
			StreamWriter streamWriter = null;
			try
			{
				fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write);
				streamWriter = new StreamWriter(fileStream, Encoding.ASCII);
				streamWriter.WriteLine("  0");
				streamWriter.WriteLine("SECTION");
				streamWriter.WriteLine("  2");
				streamWriter.WriteLine("TABLES");
				streamWriter.WriteLine("  0");
				streamWriter.WriteLine("TABLE");
				streamWriter.WriteLine("  2");
				streamWriter.WriteLine("LAYER");
				// Group code 70 in a table header holds the maximum entry count, here 4.
				streamWriter.WriteLine(" 70");
				streamWriter.WriteLine("  4");
				View view = null;
				if (exportView == null)
				{
					foreach (DictionaryEntry dictionaryEntry in this.views)
					{
						// Each view writes its own layer table entries, with exportLayer passed
						// along.
						if (this.views.ContainsKey(dictionaryEntry.Key.ToString()))
						{
							view = (View)this.views[dictionaryEntry.Key.ToString()];
							if (view != null)
							{
								view.ExportToDxf(ref streamWriter, exportLayer);
							}
						}
					}
				}
				else
				{
					exportView.ExportToDxf(ref streamWriter, exportLayer);
				}
				streamWriter.WriteLine("  0");
				streamWriter.WriteLine("ENDTAB");
				streamWriter.WriteLine("  0");
				streamWriter.WriteLine("ENDSEC");
				// pixelSize is the page-unit length of one pixel after SetGraphicsWorld has set
				// the transform. It is measured once and shared by all layers.
				double pixelSize = 1.0;
				using (Graphics graphics = this.CreateGraphics())
				{
					this.SetGraphicsWorld(graphics);
					pixelSize = (double)this.pixelsToPage(1f, graphics);
				}
				if (exportView == null)
				{
					int processed = 0;
					// Views are visited from the last tree node to the first, and each view's
					// layer nodes also from last to first. Nodes whose name is not a key in views
					// are skipped, but they still count toward progress.
					for (int i = this.tvLayers.Nodes.Count - 1; i >= 0; i--)
					{
						TreeNode viewNode = this.tvLayers.Nodes[i];
						if (viewNode != null && this.views.ContainsKey(viewNode.Name))
						{
							view = (View)this.views[viewNode.Name];
							string name = viewNode.Name;
							if (exportView == null || exportView.GetName().CompareTo(name) == 0)
							{
								for (int j = viewNode.Nodes.Count - 1; j >= 0; j--)
								{
									TreeNode layerNode = viewNode.Nodes[j];
									if (exportLayer == null || exportLayer.GetName().CompareTo(layerNode.Name) == 0)
									{
										// A failing layer is skipped so the rest of the file is
										// still written.
										try
										{
											((Layer)this.layers[layerNode.Name]).ExportToDxf(ref streamWriter, ref view, pixelSize);
										}
										catch (Exception)
										{
										}
									}
								}
							}
						}
						processed++;
						// Progress is the share of views processed: 3 of 4 gives 75. Refreshing
						// the status strip repaints the bar while this loop holds the UI thread.
						this.pbBackground.Value = Convert.ToInt32(100.0 * (double)processed / (double)this.views.Count);
						this.sStrip.Refresh();
					}
				}
				else
				{
					// Single-view export writes only the layer nodes under that view's tree node;
					// exportLayer, when given, picks one of them by name.
					view = exportView;
					TreeNode viewNode = this.GetNode(view.GetName());
					for (int k = viewNode.Nodes.Count - 1; k >= 0; k--)
					{
						TreeNode layerNode = viewNode.Nodes[k];
						if (exportLayer == null || exportLayer.GetName().CompareTo(layerNode.Name) == 0)
						{
							try
							{
								((Layer)this.layers[layerNode.Name]).ExportToDxf(ref streamWriter, ref view, pixelSize);
							}
							catch (Exception)
							{
							}
						}
					}
				}
				// EOF ends the file; the writer is closed before the stream it wraps.
				streamWriter.WriteLine("  0");
				streamWriter.WriteLine("EOF");
				streamWriter.Close();
				fileStream.Close();
			}
			catch (Exception ex)
			{
				if (streamWriter != null)
				{
					streamWriter.Close();
				}
				if (fileStream != null)
				{
					fileStream.Close();
				}
				throw ex;
			}
			// Pending UI messages are processed before the progress bar is hidden and the cursor
			// restored.
			Application.DoEvents();
			this.pbBackground.Visible = false;
			this.pbBackground.Value = 0;
			Cursor.Current = Cursors.Default;
		}

		public void PrintToPdf(string filename, bool openOutputFile)
		{
			// A resolution of 0 makes the main overload use its 150 dpi default, and null page
			// settings fall back to the control's own.
			this.PrintToPdf(filename, null, null, openOutputFile, null, 0f);
		}

		private void PrintToPdf(string filename, bool openOutputFile, PageSettings pageSettings, float resolution)
		{
			this.PrintToPdf(filename, null, null, openOutputFile, pageSettings, resolution);
		}

		/// <summary>
		/// Builds a one-page PDF. The page takes the paper size. The area inside the margins is
		/// rendered to a bitmap at the given dots per inch, centred on the current view centre at
		/// the current scale. Then a title, the scale, conditions, background info, the date, a
		/// frame, grid crosses, a scale bar and edge coordinates are drawn over it. With no
		/// filename, a fixed temp file is used. The document is saved, and also opened when
		/// openOutputFile is set.
		/// </summary>
		private void PrintToPdf(string filename, View exportView, Layer exportLayer, bool openOutputFile, PageSettings pageSettings, float resolution)
		{
			string defaultFile = Path.Combine(Path.GetTempPath(), "geosuite_print.pdf");
			if (filename == null)
			{
				filename = defaultFile;
			}
			base.Cursor = Cursors.WaitCursor;
			var document = new PdfDocument();
			var pdfPage = document.AddPage();
			if (pageSettings == null)
			{
				if (this._pageSettings != null)
				{
					pageSettings = this._pageSettings;
				}
				else
				{
					pageSettings = new PageSettings();
				}
			}
			// Scale is page length per ground length, so 0.001 means 1:1000: one metre of ground
			// is 1 * 1000 * 0.001 = 1 mm of paper.
			float scale = this.scale;
			// PaperSize is in hundredths of an inch, so 850 becomes 8.5 inches.
			pdfPage.Width = PdfSharp.Drawing.XUnit.FromInch((double)pageSettings.PaperSize.Width / ((double)100));
			pdfPage.Height = PdfSharp.Drawing.XUnit.FromInch((double)pageSettings.PaperSize.Height / ((double)100));
			// PDFsharp takes the orientation from the size just set and turns the page when another
			// is set: only a landscape page is turned (an export's paper wider than high stays so).
			if (pageSettings.Landscape)
			{
				pdfPage.Orientation = PdfSharp.PageOrientation.Landscape;
			}
			if (resolution <= 0f)
			{
				resolution = 150f;
			}
			// The graphics work in millimetres, so every coordinate below is in mm.
			PdfSharp.Drawing.XGraphics xGraphics = PdfSharp.Drawing.XGraphics.FromPdfPage(pdfPage, PdfSharp.Drawing.XGraphicsPdfPageOptions.Append, PdfSharp.Drawing.XGraphicsUnit.Millimeter);
			// Margins are scaled by 0.1, so a margin of 150 becomes 15 units.
			double left = pageSettings.Margins.Left * 0.1;
			double right = pageSettings.Margins.Right * 0.1;
			double top = pageSettings.Margins.Top * 0.1;
			double bottom = pageSettings.Margins.Bottom * 0.1;
			// The background is loaded only when the printable area in pixels stays within
			// 4,300,000. For example, 180 x 260 mm at 150 dpi is about 1063 x 1535, roughly 1.63
			// million pixels, so it loads. One specific referer value forces loading regardless of
			// size.
			bool loadBackground = (xGraphics.PageSize.Width - left - right) * (double)resolution / 25.4 * ((xGraphics.PageSize.Height - top - bottom) * (double)resolution / 25.4) <= 4300000.0;
			if (!loadBackground && this.wmtsReferer.CompareTo("http://mapviewer-internal.example") == 0)
			{
				loadBackground = true;
			}
			// The ground extent is printable mm / 1000 / scale, so 180 mm at scale 0.001 covers
			// 180 m. The extent is centred on GetCenterCoords.
			double mapWidth = (xGraphics.PageSize.Width - left - right) / 1000.0 / (double)scale;
			double mapHeight = (xGraphics.PageSize.Height - top - bottom) / 1000.0 / (double)scale;
			double[] centerCoords = this.GetCenterCoords();
			PointD lowerLeft = new PointD(centerCoords[0] - mapWidth / 2.0, centerCoords[1] - mapHeight / 2.0);
			PointD upperRight = new PointD(centerCoords[0] + mapWidth / 2.0, centerCoords[1] + mapHeight / 2.0);
			// The bitmap size is printable mm times resolution / 25.4, rounded to whole pixels.
			double pixelWidth = (xGraphics.PageSize.Width - left - right) * ((double)resolution / 25.4);
			double pixelHeight = (xGraphics.PageSize.Height - top - bottom) * ((double)resolution / 25.4);
			System.Drawing.Size size = new System.Drawing.Size(Convert.ToInt32(pixelWidth), Convert.ToInt32(pixelHeight));
			Bitmap bitmap = this.PrintView(size, resolution, scale, lowerLeft, upperRight, -1, loadBackground);
			// PDFsharp takes the map image as PNG data.
			MemoryStream bitmapStream = new MemoryStream();
			bitmap.Save(bitmapStream, ImageFormat.Png);
			bitmapStream.Position = 0;
			// The image is stretched over the area inside the margins, so its pixel size sets
			// detail, not placement.
			xGraphics.DrawImage(PdfSharp.Drawing.XImage.FromStream(bitmapStream), left, top, xGraphics.PageSize.Width - left - right, xGraphics.PageSize.Height - top - bottom);
			PdfSharp.Drawing.XFont font = new PdfSharp.Drawing.XFont("Arial", 3.0, PdfSharp.Drawing.XFontStyleEx.Regular);
			// The text rectangle starts at half the top margin and ends 3 mm above half the bottom
			// margin. Near and Far alignments put the title and scale at its top corners, and the
			// conditions and date at its bottom corners.
			PdfSharp.Drawing.XRect rectangle = new PdfSharp.Drawing.XRect(left, 0.5 * top, xGraphics.PageSize.Width - left - right, xGraphics.PageSize.Height - 0.5 * top - 0.5 * bottom - 3.0);
			string title = "dortavel GeoSuite";
			PdfSharp.Drawing.XStringFormat xStringFormat = new PdfSharp.Drawing.XStringFormat();
			xStringFormat.Alignment = PdfSharp.Drawing.XStringAlignment.Near;
			xStringFormat.LineAlignment = PdfSharp.Drawing.XLineAlignment.Near;
			xGraphics.DrawString(title, font, PdfSharp.Drawing.XBrushes.Black, rectangle, xStringFormat);
			xStringFormat.Alignment = PdfSharp.Drawing.XStringAlignment.Far;
			string scaleText;
			// A scale of 0.0005 gives 1/scale = 2000 and the text "1: 2,000". A scale above 1,
			// such as 2, gives "2: 1".
			if ((double)(1f / scale) >= 1.0)
			{
				scaleText = "1: " + Math.Round(1.0 / (double)scale).ToString("#,##0");
			}
			else
			{
				scaleText = Math.Round((double)scale).ToString("#,##0") + ": 1";
			}
			xGraphics.DrawString(Drawing2D._langResx.GetString("draw_txtScale", Drawing2D._language) + " " + scaleText, font, PdfSharp.Drawing.XBrushes.Black, rectangle, xStringFormat);
			font = new PdfSharp.Drawing.XFont("Arial", 2.5, PdfSharp.Drawing.XFontStyleEx.Regular);
			xStringFormat = new PdfSharp.Drawing.XStringFormat();
			xStringFormat.Alignment = PdfSharp.Drawing.XStringAlignment.Near;
			xStringFormat.LineAlignment = PdfSharp.Drawing.XLineAlignment.Far;
			string conditions = Drawing2D._langResx.GetString("draw_msgPrintConditions", Drawing2D._language);
			// Label text doubles ampersands for WinForms display; they are made single again for
			// the PDF.
			string backgroundInfo = this.lblBgInfo.Text.Replace("&&", "&");
			xGraphics.DrawString(conditions, font, PdfSharp.Drawing.XBrushes.Black, rectangle, xStringFormat);
			// The background info is drawn 4 mm below the bottom of the text rectangle.
			xGraphics.DrawString(backgroundInfo, font, PdfSharp.Drawing.XBrushes.Black, rectangle.Left, rectangle.Top + rectangle.Height + 4.0, xStringFormat);
			xStringFormat.Alignment = PdfSharp.Drawing.XStringAlignment.Far;
			xGraphics.DrawString(DateTime.Now.ToShortDateString(), font, PdfSharp.Drawing.XBrushes.Black, rectangle, xStringFormat);
			xGraphics.DrawRectangle(new PdfSharp.Drawing.XPen(PdfSharp.Drawing.XColors.Black, 0.2), left, top, xGraphics.PageSize.Width - left - right, xGraphics.PageSize.Height - top - bottom);
			// The grid step in ground metres comes from descending scale thresholds: the larger
			// the scale, the smaller the step, from 100 m up to 100,000 m.
			double gridStep = 10.0;
			if ((double)scale >= 0.000999000999000999)
			{
				gridStep = 100.0;
			}
			else if ((double)scale >= 0.0001999600079984003)
			{
				gridStep = 500.0;
			}
			else if ((double)scale >= 3.999840006399744E-05)
			{
				gridStep = 1000.0;
			}
			else if ((double)scale >= 9.99990000099999E-06)
			{
				gridStep = 10000.0;
			}
			else if ((double)scale >= 4.9999750001249995E-06)
			{
				gridStep = 50000.0;
			}
			else
			{
				gridStep = 100000.0;
			}
			// X grid lines run from the first multiple at or right of the left edge to the last at
			// or left of the right edge. Y grid lines run from the last multiple at or below the
			// top edge down to the first at or above the bottom edge. With a step of 100 and a
			// left edge of 1234, the first X is 1300.
			double gridStartX = gridStep * Math.Ceiling(lowerLeft.X / gridStep);
			double lastX = gridStep * Math.Floor(upperRight.X / gridStep);
			double firstY = gridStep * Math.Floor(upperRight.Y / gridStep);
			double lastY = gridStep * Math.Ceiling(lowerLeft.Y / gridStep);
			// Positions are converted to page mm as ground offset * scale * 1000 plus the margin.
			// Y is measured down from the top edge because page y grows downward. At scale 0.001 a
			// step of 100 m becomes 100 mm, and 1300 lies 66 mm right of the left margin.
			gridStep *= (double)scale * 1000.0;
			double offsetX = (gridStartX - lowerLeft.X) * (double)scale * 1000.0;
			lastX = (lastX - lowerLeft.X) * (double)scale * 1000.0;
			double firstX = offsetX + left;
			lastX += left;
			firstY = (upperRight.Y - firstY) * (double)scale * 1000.0;
			lastY = (upperRight.Y - lastY) * (double)scale * 1000.0;
			firstY += top;
			lastY += top;
			PdfSharp.Drawing.XPen pen = new PdfSharp.Drawing.XPen(PdfSharp.Drawing.XColors.Black, 0.2);
			// Each intersection gets a cross reaching 2 mm to either side; the horizontal arms are
			// clipped to the frame's left and right sides.
			double crossSize = 2.0;
			for (double gridX = firstX; gridX <= lastX; gridX += gridStep)
			{
				double x1 = gridX - crossSize;
				double x2 = gridX + crossSize;
				if (x1 < left)
				{
					x1 = left;
				}
				if (x2 > xGraphics.PageSize.Width - right)
				{
					x2 = xGraphics.PageSize.Width - right;
				}
				double gridY = firstY;
				while (gridY <= lastY)
				{
					double y1 = gridY - crossSize;
					double y2 = gridY + crossSize;
					if (y1 < bottom)
					{
						y1 = bottom;
					}
					if (y2 > xGraphics.PageSize.Height - top)
					{
						y2 = xGraphics.PageSize.Height - top;
					}
					xGraphics.DrawLine(pen, x1, gridY, x2, gridY);
					xGraphics.DrawLine(pen, gridX, y1, gridX, y2);
					gridY += gridStep;
				}
			}
			// This gives ground metres per centimetre of page width, using the full page width
			// with margins included.
			double metersPerCm = mapWidth * 10.0 / xGraphics.PageSize.Width;
			string unit = "m";
			double barStep = 1.0;
			// If two centimetres cover 1000 m or more, the bar is in km; if they cover less than 1
			// m, it is in cm; otherwise it is in m. barStep is metersPerCm in that unit, rounded,
			// then passed through RoundTo125.
			if (2.0 * metersPerCm >= 1000.0)
			{
				barStep = Math.Round(metersPerCm / 1000.0);
				unit = "km";
			}
			else if (2.0 * metersPerCm < 1.0)
			{
				barStep = Math.Round(metersPerCm * 100.0);
				unit = "cm";
			}
			else
			{
				barStep = Math.Round(metersPerCm);
			}
			barStep = RoundTo125(barStep);
			// barStep * scale * 1000 is the step length in page mm for metres; it is multiplied by
			// 1000 for km and divided by 100 for cm. A 100 m step at scale 0.0001 is 10 mm.
			double barStepLength = barStep * (double)scale * 1000.0;
			if (2.0 * metersPerCm >= 1000.0)
			{
				barStepLength *= 1000.0;
			}
			else if (2.0 * metersPerCm < 1.0)
			{
				barStepLength /= 100.0;
			}
			// The bar box holds three steps plus 8 mm on each side. It sits 2 mm inside the frame
			// near the lower right and is filled white, then outlined.
			double barWidth = 3.0 * barStepLength + 16.0;
			double barHeight = 8.0;
			xGraphics.DrawRectangle(new PdfSharp.Drawing.XSolidBrush(PdfSharp.Drawing.XColor.FromArgb(255, 255, 255, 255)), new PdfSharp.Drawing.XRect(xGraphics.PageSize.Width - left - 2.0 - barWidth, xGraphics.PageSize.Height - bottom - barHeight - 2.0, barWidth, barHeight));
			xGraphics.DrawRectangle(new PdfSharp.Drawing.XPen(PdfSharp.Drawing.XColors.Black, 0.2), new PdfSharp.Drawing.XRect(xGraphics.PageSize.Width - left - 2.0 - barWidth, xGraphics.PageSize.Height - bottom - barHeight - 2.0, barWidth, barHeight));
			xGraphics.DrawLine(new PdfSharp.Drawing.XPen(PdfSharp.Drawing.XColors.Black, 0.2), xGraphics.PageSize.Width - left - 2.0 - barWidth + 8.0, xGraphics.PageSize.Height - bottom - barHeight - 2.0 + 1.5, xGraphics.PageSize.Width - left - 2.0 - 8.0, xGraphics.PageSize.Height - bottom - barHeight - 2.0 + 1.5);
			xStringFormat.Alignment = PdfSharp.Drawing.XStringAlignment.Center;
			xStringFormat.LineAlignment = PdfSharp.Drawing.XLineAlignment.Far;
			// One decimal is shown only for steps below 1, such as 0.5.
			string format = "0";
			if (barStep < 1.0)
			{
				format = "0.0";
			}
			// Four ticks mark 0 to 3 steps, and only the last label carries the unit, as in 0,
			// 100, 200, 300m.
			for (int i = 0; i < 4; i++)
			{
				double tickX = xGraphics.PageSize.Width - left - 2.0 - barWidth + 8.0 + (double)i * barStepLength;
				xGraphics.DrawLine(new PdfSharp.Drawing.XPen(PdfSharp.Drawing.XColors.Black, 0.2), tickX, xGraphics.PageSize.Height - bottom - barHeight - 2.0 + 1.5, tickX, xGraphics.PageSize.Height - bottom - barHeight - 2.0 + 3.5);
				string label = ((double)i * barStep).ToString(format);
				if (i == 3)
				{
					label += unit;
				}
				xGraphics.DrawString(label, font, PdfSharp.Drawing.XBrushes.Black, tickX, xGraphics.PageSize.Height - bottom - 2.0 - 1.0, xStringFormat);
			}
			font = new PdfSharp.Drawing.XFont("Arial", 2.5, PdfSharp.Drawing.XFontStyleEx.Italic);
			xStringFormat.Alignment = PdfSharp.Drawing.XStringAlignment.Near;
			xStringFormat.LineAlignment = PdfSharp.Drawing.XLineAlignment.Far;
			// The northing of the top edge is printed near the frame's top-left corner on a
			// translucent white box (alpha 175).
			string coordText = "N: " + upperRight.Y.ToString("#,##0") + " m";
			PdfSharp.Drawing.XSize xSize = xGraphics.MeasureString(coordText, font);
			xGraphics.DrawRectangle(new PdfSharp.Drawing.XSolidBrush(PdfSharp.Drawing.XColor.FromArgb(175, 255, 255, 255)), new PdfSharp.Drawing.XRect(left + 3.0, top, xSize.Width + 1.0, xSize.Height));
			xGraphics.DrawString(coordText, font, PdfSharp.Drawing.XBrushes.Black, left + 3.5, top + 3.0, xStringFormat);
			// A second box runs down the left side. The rotation about the frame's top-left corner
			// makes the easting of the left edge run along that edge.
			xGraphics.DrawRectangle(new PdfSharp.Drawing.XSolidBrush(PdfSharp.Drawing.XColor.FromArgb(175, 255, 255, 255)), new PdfSharp.Drawing.XRect(left, top, xSize.Height, xSize.Width + 4.0));
			xGraphics.RotateAtTransform(270.0, new PdfSharp.Drawing.XPoint(left, top));
			xStringFormat.Alignment = PdfSharp.Drawing.XStringAlignment.Far;
			xStringFormat.LineAlignment = PdfSharp.Drawing.XLineAlignment.Near;
			coordText = "E: " + lowerLeft.X.ToString("#,##0") + " m";
			xSize = xGraphics.MeasureString(coordText, font);
			xGraphics.DrawString(coordText, font, PdfSharp.Drawing.XBrushes.Black, left - 3.5, top, xStringFormat);
			pdfPage.Close();
			// Saving replaces an existing file. If the default temp file cannot be written, one
			// fresh temp name with .pdf appended is tried. Any other failure restores the cursor
			// and throws IOException.
			while (true)
			{
				try
				{
					if (File.Exists(filename))
					{
						File.Delete(filename);
					}
					document.Save(filename);
				}
				catch (Exception)
				{
					if (filename.CompareTo(defaultFile) == 0)
					{
						filename = Path.GetTempFileName() + ".pdf";
						continue;
					}
					base.Cursor = Cursors.Default;
					throw new IOException();
				}
				break;
			}
			// Opening is tried only when a file exists at the final name; a failure to open is
			// ignored.
			if (openOutputFile && File.Exists(filename))
			{
				try
				{
					Process.Start(filename);
				}
				catch (Exception)
				{
				}
			}
			pdfPage.Close();
			document.Close();
			base.Cursor = Cursors.Default;
		}
	}
}
