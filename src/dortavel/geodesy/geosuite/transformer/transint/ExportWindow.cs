/*
 * Provides a modal dialog that loads a triangulated transformation dataset and writes its
 * triangles to DXF drawings or to shapefiles, one set per chosen reference frame. Changing the
 * dataset path reads the file into _fineltraDataset, shows its title, descriptions and extents,
 * and enables Export only when the read succeeded. Export validates the inputs and then picks DXF
 * when the output name ends in .dxf, or shapefiles otherwise. It can also add a text file of
 * triangle centroids, and it reports how many file names came back. Every writer reads the same
 * _fineltraDataset and loops over frame 0 (LV03 box) and frame 1 (LV95 box).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Text;
using dortavel.geodesy.transint.transformation;
using MapTools;

namespace dortavel.geodesy.geosuite.transformer.transint
{
	/// <summary>
	/// ExportWindow is inherited from Form and provides a dialog 
	/// to export the fineltra dataset (triangulation) to an ESRI Shapefile or DXF.
	/// </summary>
	public class ExportWindow : Form
	{
		#region Variables

		/// <summary>
		/// Dataset from the last load attempt; every export method reads its triangles, extents or
		/// spatial index from here, so a load must have run before Export. Each attempt replaces it
		/// with a fresh instance, even an attempt that then fails, but in that case Export is
		/// disabled again.
		/// </summary>
		private FineltraDataset _fineltraDataset;

		#endregion // Variables

		#region Designer

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Panel panBottom;
		private Button btnCancel;
		/// <summary>
		/// Starts disabled in InitializeComponent and becomes enabled only when a dataset has been
		/// read successfully.
		/// </summary>
		private Button btnOk;
		private GroupBox grpDataset;
		private Label lblFile;
		private Label lblDetails;
		/// <summary>
		/// Path of the dataset; each edit that names an existing file triggers a reload through
		/// txtFile_TextChanged, and LoadTriangularNetworkFile may rewrite this path to a .bin file.
		/// </summary>
		private TextBox txtFile;
		private Button btnFile;
		private GroupBox grpOutput;
		/// <summary>
		/// Its text, with trailing colons trimmed, captions the warning shown for a missing output
		/// path.
		/// </summary>
		private Label lblOutput;
		/// <summary>
		/// Output path; its extension decides the format (.dxf in any letter case gives DXF,
		/// anything else gives shapefiles), and its folder plus its name without extension form the
		/// base of every file written.
		/// </summary>
		private TextBox txtOutput;
		private Button btnOutput;
		/// <summary>
		/// Its checked state becomes the lv95 flag, which the writers map to frame index 1, the
		/// XG/YG corner fields and the extents of system 2.
		/// </summary>
		private CheckBox chkOutFrameLv95;
		/// <summary>
		/// Its checked state becomes the lv03 flag, which the writers map to frame index 0, the
		/// XL/YL corner fields and the extents of system 1.
		/// </summary>
		private CheckBox chkOutFrameLv03;
		private Label lblOutFrame;
		/// <summary>
		/// When checked, Export also writes one centroid test file per chosen frame after the main
		/// export has succeeded.
		/// </summary>
		private CheckBox chkOutputTestfile;
		private Label lblOption;

		#endregion // Designer

		#region Constructor and Destructor

		public ExportWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs only after InitializeComponent, so every control it is handed already exists.
			MainForm.UpdateUI(this);
		}

		#endregion // Constructor and Destructor

		#region Management

		/// <summary>
		/// Handles Export: validates the inputs, writes the chosen format under a wait cursor,
		/// optionally adds the test files, reports the file count and closes the dialog with OK.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (CheckFormInputs() == true) {

				// Export to file
				this.Cursor = Cursors.WaitCursor;
				// Collects every file name the writers return; its count is what the success
				// message reports, e.g. both frames exported as shapefiles give 12 names, and the
				// test option adds 2 more.
				List<string> outputFiles = new List<string>();
				try {
					// ToLowerInvariant makes the check case-blind, so "net.DXF" also selects the
					// DXF writer.
					if (this.txtOutput.Text.ToLowerInvariant().EndsWith(".dxf")) {
						outputFiles.AddRange(ExportTinToDxf(this.txtOutput.Text, this.chkOutFrameLv03.Checked, this.chkOutFrameLv95.Checked));
					}
					else {
						// A writer that returns null makes AddRange throw, so a failed export also
						// ends up in the error message below.
						outputFiles.AddRange(ExportTinToShapefile(this.txtOutput.Text, this.chkOutFrameLv03.Checked, this.chkOutFrameLv95.Checked));
					}
				}
				catch (Exception exc) {
					this.Cursor = Cursors.Default;
					// Resource strings hold literal backslash-n pairs, which Replace turns into
					// real line breaks; {ERROR} receives the exception message.
					MessageBox.Show(
						MainForm.LangResx.GetString("expo_msgExportError", MainForm.LangCulture).Replace("\\n", "\n").Replace("{ERROR}", exc.Message), this.Text,
						MessageBoxButtons.OK, MessageBoxIcon.Warning
					);
					// Returning here skips the test file and leaves the dialog open so the user
					// can change the inputs and try again.
					return;
				}

				// Export test file?
				if (this.chkOutputTestfile.Checked) {
					try {
						// Uses the same output base and frame flags as the main export, so the
						// test files land next to the exported ones. Any exception from this
						// writer is swallowed, and the success message then counts only the names
						// already collected.
						outputFiles.AddRange(WriteFineltraTestfile(this.txtOutput.Text, this.chkOutFrameLv03.Checked, this.chkOutFrameLv95.Checked));
					}
					catch (Exception) {
					}
				}
				
				// Ready
				this.Cursor = Cursors.Default;
				// {NUMBER} receives the count of collected names; the spatial index files written
				// by the shapefile export are not among them.
				MessageBox.Show(
					MainForm.LangResx.GetString("expo_msgExportOk", MainForm.LangCulture).Replace("\\n", "\n").Replace("{NUMBER}", outputFiles.Count.ToString()), this.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Information
				);
				// Setting DialogResult on a modal form closes it and hands OK back to the caller.
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Checks the inputs in a fixed order and stops at the first failure, showing one warning
		/// whose caption is the matching label with trailing colons trimmed ("Output file:" gives
		/// "Output file"). Returns true only when a dataset path is given and exists, an output
		/// path is given, and at least one frame box is checked.
		/// </summary>
		private bool CheckFormInputs()
		{
			// Checks
			if (this.txtFile.Text == "") {
				MessageBox.Show(
					MainForm.LangResx.GetString("expo_msgFileMissing", MainForm.LangCulture), this.lblFile.Text.TrimEnd(new char[] { ':' }),
					MessageBoxButtons.OK, MessageBoxIcon.Warning
				);
				return false;
			}
			// Checked again here because the path box can change after a successful load, e.g.
			// when LoadTriangularNetworkFile has redirected it to a .bin file that does not exist.
			if (File.Exists(this.txtFile.Text) == false) {
				MessageBox.Show(
					MainForm.LangResx.GetString("expo_msgFileNotFound", MainForm.LangCulture), this.lblFile.Text.TrimEnd(new char[] { ':' }),
					MessageBoxButtons.OK, MessageBoxIcon.Warning
					);
				return false;
			}
			// Only emptiness is checked; the output folder and extension are not validated at this
			// point.
			if (this.txtOutput.Text == "") {
				MessageBox.Show(
					MainForm.LangResx.GetString("expo_msgOutputFileMissing", MainForm.LangCulture), this.lblOutput.Text.TrimEnd(new char[] { ':' }),
					MessageBoxButtons.OK, MessageBoxIcon.Warning
				);
				return false;
			}
			// With neither box checked, every writer would skip both frames and produce nothing,
			// so this case is rejected up front.
			if ((this.chkOutFrameLv03.Checked == false) && (this.chkOutFrameLv95.Checked == false)) {
				MessageBox.Show(
					MainForm.LangResx.GetString("expo_msgOutputFrameMissing", MainForm.LangCulture), this.lblOutFrame.Text.TrimEnd(new char[] { ':' }),
					MessageBoxButtons.OK, MessageBoxIcon.Warning
				);
				return false;
			}
			// Return
			return true;
		}

		/// <summary>
		/// Lets the user pick the dataset file. Accepting the dialog writes the path into txtFile,
		/// and its TextChanged handler then performs the load.
		/// </summary>
		private void btnFile_Click(object sender, System.EventArgs e)
		{
			// Open file
			OpenFileDialog openFileDialog = new OpenFileDialog();
			// If the current text is not a usable path, GetDirectoryName throws, and the dialog
			// simply opens with its default folder and name.
			try {
				openFileDialog.InitialDirectory = Path.GetDirectoryName(this.txtFile.Text);
				openFileDialog.FileName = this.txtFile.Text;
			}
			catch (Exception) { };
			openFileDialog.Title = MainForm.LangResx.GetString("expo_msgOpenFile", MainForm.LangCulture);
			openFileDialog.Filter = MainForm.LangResx.GetString("expo_msgOpenFileFilter", MainForm.LangCulture);
			// With false, the dialog does not put the previous working directory back, so the
			// folder the user browsed to may stay current for the process.
			openFileDialog.RestoreDirectory = false; // Restores the current directory before closing
			if (openFileDialog.ShowDialog(this) == DialogResult.OK) {
				// Assigning Text raises TextChanged, which loads the file and sets the Export
				// button state.
				this.txtFile.Text = openFileDialog.FileName;
			}
		}

		/// <summary>
		/// Reads the dataset named in txtFile into a new _fineltraDataset and fills lblDetails with
		/// its title, file date, descriptions and the extents of both coordinate systems. Returns
		/// true on success. On a read error it shows a shortened error text and returns false. For
		/// an empty or missing path it clears the details and returns false.
		/// </summary>
		private bool LoadTriangularNetworkFile(string file)
		{
			// Read
			if ((this.txtFile.Text != "") && (File.Exists(this.txtFile.Text) == true)) {
				this._fineltraDataset = new FineltraDataset();
				try {
					// Read file
					string error = null;
					// ReadFromFile can report a problem through the out string; a non-null value
					// is thrown as an exception, so that case shares the catch below with any
					// other exception.
					this._fineltraDataset.ReadFromFile(this.txtFile.Text, out error);
					if (error != null) {
						throw (new Exception(error));
					}
					// Show details
					DateTime lastWriteTime = new DateTime(0);
					try {
						lastWriteTime = File.GetLastWriteTime(this.txtFile.Text);
					}
					catch { }
					// Labels
					this.lblDetails.Text = MainForm.LangResx.GetString("expo_lblDetails_name", MainForm.LangCulture) +
						"  " + this._fineltraDataset.FileTitle + " (" + lastWriteTime.ToString("dd.MM.yyyy") + ")\n";
					// Each description entry gets its own line, prefixed by the localized
					// description label.
					foreach (string desc in this._fineltraDataset.FileDescription) {	// Add description
						this.lblDetails.Text += MainForm.LangResx.GetString("expo_lblDetails_description", MainForm.LangCulture) +
							"  " + desc + "\n";
					}
					// Extents appear as min / min - max / max for each system, with index 0 and 1
					// as the lower corner and 2 and 3 as the upper one. They are rounded to whole
					// metres with the current culture's group separator, e.g. 2480000 shows as
					// 2,480,000 under an English culture.
					this.lblDetails.Text += MainForm.LangResx.GetString("expo_lblDetails_perimeter", MainForm.LangCulture) +
						"\n1: " + this._fineltraDataset.CoordinatesExtentsSystem1[0].ToString("#,##0") + " / " + 
						this._fineltraDataset.CoordinatesExtentsSystem1[1].ToString("#,##0") + " m - " + 
						this._fineltraDataset.CoordinatesExtentsSystem1[2].ToString("#,##0") + " / " + 
						this._fineltraDataset.CoordinatesExtentsSystem1[3].ToString("#,##0") + " m" +
						"\n2: " + this._fineltraDataset.CoordinatesExtentsSystem2[0].ToString("#,##0") + " / " + 
						this._fineltraDataset.CoordinatesExtentsSystem2[1].ToString("#,##0") + " m - " + 
						this._fineltraDataset.CoordinatesExtentsSystem2[2].ToString("#,##0") + " / " + 
						this._fineltraDataset.CoordinatesExtentsSystem2[3].ToString("#,##0") + " m";
					// If the dataset has no Years, or both years are equal, and the chosen file is
					// not a .bin, the last four characters of the path are replaced by .bin, e.g.
					// "D:\nets\grid.dat" becomes "D:\nets\grid.bin". Setting Text raises
					// TextChanged again, and that handler loads the .bin only if it exists. This
					// call still returns true for the file it has already read. Reading Years[1]
					// requires at least two entries.
					if ((this._fineltraDataset.Years == null) || (this._fineltraDataset.Years[0] == this._fineltraDataset.Years[1])) {
						if (Path.GetExtension(this.txtFile.Text).ToLower() != ".bin") {
							this.txtFile.Enabled = false;
							this.txtFile.Text = this.txtFile.Text.Substring(0, this.txtFile.Text.Length - 4) + ".bin";
							this.txtFile.Enabled = true; // Raise TextChanged
						}
					}
					return true;
				}
				// Error
				catch (Exception exc) {
					// Keeps only the text after the last `": ` in the exception message and trims
					// trailing periods, e.g. `Cannot read "a.bin": bad header.` becomes `bad
					// header`.
					this.lblDetails.Text = MainForm.LangResx.GetString("expo_msgFileError", MainForm.LangCulture).Replace("\\n", "\n") +
						"\n" + exc.Message.Substring(exc.Message.LastIndexOf("\": ") + 3).TrimEnd(new char[] { '.' });
					return false;
				}
			}
			else {
				// An empty or missing path clears the details, and false is returned below.
				this.lblDetails.Text = "";
			}
			return false;
		}

		private void txtFile_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking the path box opens the same file picker as the folder button.
			btnFile_Click(sender, e);
		}

		private void txtFile_TextChanged(object sender, System.EventArgs e)
		{
			// Nothing happens for an empty or missing path, so the Export button keeps its
			// previous state until a readable file is named.
			if ((this.txtFile.Text != "") && (File.Exists(this.txtFile.Text) == true)) {
				Cursor.Current = Cursors.WaitCursor;
				bool loadOk = LoadTriangularNetworkFile(this.txtFile.Text);
				Cursor.Current = Cursors.Default;
				// Export is enabled only after a successful read, and a failed read disables it
				// again.
				this.btnOk.Enabled = loadOk;
			}
		}

		private void txtOutput_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking the output box opens the same save dialog as its button.
			btnOutput_Click(sender, e);
		}

		/// <summary>
		/// Lets the user choose the output path. Unlike the dataset box, txtOutput has no
		/// TextChanged handler, so nothing is checked or written until Export.
		/// </summary>
		private void btnOutput_Click(object sender, System.EventArgs e)
		{
			// Open file
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			try {
				// An unusable current path makes GetDirectoryName throw, and the dialog then opens
				// with its defaults.
				saveFileDialog.InitialDirectory = Path.GetDirectoryName(this.txtOutput.Text);
				saveFileDialog.FileName = this.txtOutput.Text;
			}
			catch (Exception) { };
			saveFileDialog.Title = MainForm.LangResx.GetString("expo_msgSaveFile", MainForm.LangCulture);
			saveFileDialog.Filter = MainForm.LangResx.GetString("expo_msgSaveFileFilter", MainForm.LangCulture);
			saveFileDialog.RestoreDirectory = false; // Restores the current directory before closing
			if (saveFileDialog.ShowDialog(this) == DialogResult.OK) {
				// Only the path is stored here; the format is decided later in btnOk_Click from
				// this extension.
				this.txtOutput.Text = saveFileDialog.FileName;
			}
		}

		#endregion // Management

		#region DXF

		/// <summary>
		/// Export triangulation to DXF.
		/// </summary>
		/// <param name="filename">Name of the DXF output file</param>
		/// <param name="lv03">True if Swiss LV03 coordinates shall be output</param>
		/// <param name="lv95">True if Swiss LV95 coordinates shall be output</param>
		/// <returns>File names of all created files, NULL if an error occurs</returns>
		private string[] ExportTinToDxf(string filename, bool lv03, bool lv95)
		{
			// Any exception while writing is caught at the end and turns the result into null.
			try {
				// Output files
				string outLv03 = Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename);
				// Both bases are the output folder plus the name without extension, so only the
				// frame suffix added below separates the two files, e.g. out.dxf becomes out_
				// followed by the lowercased expo_msgLv03 text and .dxf.
				string outLv95 = Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename);
				// The triangle array is fetched once and reused for both frames.
				FineltraDataset.Triangle[] triangles = this._fineltraDataset.GetTriangles();

				// Output to file
				for (int system = 0; system < 2; system++) {
					if (((system == 0) && (lv03 == true)) || ((system == 1) && (lv95 == true))) {
						// File output
						string outFile = outLv03;
						if (system == 0) {
							outFile += "_" + MainForm.LangResx.GetString("expo_msgLv03", MainForm.LangCulture).ToLower() + ".dxf";
						}
						else {
							outFile += "_" + MainForm.LangResx.GetString("expo_msgLv95", MainForm.LangCulture).ToLower() + ".dxf";
						}
						// FileMode.Create overwrites an existing file of the same name.
						FileStream fs = new FileStream(outFile, FileMode.Create, FileAccess.Write);
						// ASCII encoding turns any non-ASCII character in layer names or point
						// labels into '?'.
						StreamWriter sw = new StreamWriter(fs, Encoding.ASCII);

                        // Counter for entity handles, written in uppercase hexadecimal. Each
                        // triangle advances it by 12, so the second triangle's handles start at
                        // 12, written "C".
                        int OBJECT_HANDLE = 0;
                        // Text height comes from the span between extents index 1 and 3 of system
                        // 1, divided by 8000, and is used for both frames; e.g. a span of 220000 m
                        // gives 27.5. Triangle names use 1.5 times this height.
                        double POINT_RADIUS = (this._fineltraDataset.CoordinatesExtentsSystem1[3] - this._fineltraDataset.CoordinatesExtentsSystem1[1]) / 8000;
                        string LAYER_TSP_NAME = MainForm.LangResx.GetString("expo_msgTsp", MainForm.LangCulture);
                        string LAYER_TRIANGLE_NAME = MainForm.LangResx.GetString("expo_msgTriangle", MainForm.LangCulture).ToUpper();
                        // The two label layers reuse the point and triangle layer names with an
                        // underscore and the uppercased expo_msgName text appended.
                        string LAYER_TSP_TEXT_NAME = LAYER_TSP_NAME + "_" + MainForm.LangResx.GetString("expo_msgName", MainForm.LangCulture).ToUpper();
                        string LAYER_TRIANGLE_TEXT_NAME = LAYER_TRIANGLE_NAME + "_" + MainForm.LangResx.GetString("expo_msgName", MainForm.LangCulture).ToUpper();

                        // write header
                        sw.WriteLine("  0");
                        // DXF is written as pairs of lines, a group code followed by its value.
                        // The HEADER section sets the drawing extents and limits from the current
                        // frame's extents.
                        sw.WriteLine("SECTION");
                        sw.WriteLine("  2");
                        sw.WriteLine("HEADER");
                        // Group 10 takes extents index 0 or 2 and group 20 takes index 1 or 3,
                        // with group 30 (z) fixed at zero. The limits carry only x and y.
                        if (system == 0) {
                            sw.WriteLine("  9");
                            sw.WriteLine("$EXTMIN");
                            sw.WriteLine(" 10");
                            // InvariantCulture keeps a point as the decimal separator whatever
                            // culture the user runs.
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem1[0].ToString("0.000", CultureInfo.InvariantCulture));
                            sw.WriteLine(" 20");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem1[1].ToString("0.000", CultureInfo.InvariantCulture));
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");
                            sw.WriteLine("  9");
                            sw.WriteLine("$EXTMAX");
                            sw.WriteLine(" 10");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem1[2].ToString("0.000", CultureInfo.InvariantCulture));
                            sw.WriteLine(" 20");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem1[3].ToString("0.000", CultureInfo.InvariantCulture));
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");
                            sw.WriteLine("  9");
                            sw.WriteLine("$LIMMIN");
                            sw.WriteLine(" 10");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem1[0].ToString("0.000", CultureInfo.InvariantCulture));
                            sw.WriteLine(" 20");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem1[1].ToString("0.000", CultureInfo.InvariantCulture));
                            sw.WriteLine("  9");
                            sw.WriteLine("$LIMMAX");
                            sw.WriteLine(" 10");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem1[2].ToString("0.000", CultureInfo.InvariantCulture));
                            sw.WriteLine(" 20");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem1[3].ToString("0.000", CultureInfo.InvariantCulture));
                        }
                        else  {
                            sw.WriteLine("  9");
                            sw.WriteLine("$EXTMIN");
                            sw.WriteLine(" 10");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem2[0].ToString("0.000", CultureInfo.InvariantCulture));
                            sw.WriteLine(" 20");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem2[1].ToString("0.000", CultureInfo.InvariantCulture));
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");
                            sw.WriteLine("  9");
                            sw.WriteLine("$EXTMAX");
                            sw.WriteLine(" 10");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem2[2].ToString("0.000", CultureInfo.InvariantCulture));
                            sw.WriteLine(" 20");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem2[3].ToString("0.000", CultureInfo.InvariantCulture));
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");
                            sw.WriteLine("  9");
                            sw.WriteLine("$LIMMIN");
                            sw.WriteLine(" 10");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem2[0].ToString("0.000", CultureInfo.InvariantCulture));
                            sw.WriteLine(" 20");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem2[1].ToString("0.000", CultureInfo.InvariantCulture));
                            sw.WriteLine("  9");
                            sw.WriteLine("$LIMMAX");
                            sw.WriteLine(" 10");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem2[2].ToString("0.000", CultureInfo.InvariantCulture));
                            sw.WriteLine(" 20");
                            sw.WriteLine(this._fineltraDataset.CoordinatesExtentsSystem2[3].ToString("0.000", CultureInfo.InvariantCulture));
                        }
                        sw.WriteLine("  0");
                        // ENDSEC closes the header before the TABLES section starts.
                        sw.WriteLine("ENDSEC");

                        // layer
                        sw.WriteLine("  0");
                        sw.WriteLine("SECTION");
                        sw.WriteLine("  2");
                        // The TABLES section declares the four layers the entities refer to:
                        // corner points, corner labels, triangle outlines and triangle labels.
                        sw.WriteLine("TABLES");
                        sw.WriteLine("  0");
                        sw.WriteLine("TABLE");
                        sw.WriteLine("  2");
                        sw.WriteLine("LAYER");
                        // Group 70 in the table header gives the number of entries, which matches
                        // the four LAYER records below.
                        sw.WriteLine(" 70");
                        sw.WriteLine("  4");

                        // layer type point
                        sw.WriteLine("  0");
                        sw.WriteLine("LAYER");
                        sw.WriteLine("  2");
                        sw.WriteLine(LAYER_TSP_NAME);
                        sw.WriteLine(" 70");
                        sw.WriteLine("  0");
                        // Each layer gets the CONTINUOUS line type (group 6) and its own colour
                        // index under group 62.
                        sw.WriteLine("  6");
                        sw.WriteLine("CONTINUOUS");
                        sw.WriteLine(" 62");
                        sw.WriteLine(" 13");

                        // layer type point text
                        sw.WriteLine("  0");
                        sw.WriteLine("LAYER");
                        sw.WriteLine("  2");
                        sw.WriteLine(LAYER_TSP_TEXT_NAME);
                        sw.WriteLine(" 70");
                        sw.WriteLine("  0");
                        sw.WriteLine("  6");
                        sw.WriteLine("CONTINUOUS");
                        sw.WriteLine(" 62");
                        sw.WriteLine("  5");

                        // layer type line
                        sw.WriteLine("  0");
                        sw.WriteLine("LAYER");
                        sw.WriteLine("  2");
                        sw.WriteLine(LAYER_TRIANGLE_NAME);
                        sw.WriteLine(" 70");
                        sw.WriteLine("  0");
                        sw.WriteLine("  6");
                        sw.WriteLine("CONTINUOUS");
                        sw.WriteLine(" 62");
                        sw.WriteLine(" 15");

                        // layer type text string
                        sw.WriteLine("  0");
                        sw.WriteLine("LAYER");
                        sw.WriteLine("  2");
                        sw.WriteLine(LAYER_TRIANGLE_TEXT_NAME);
                        sw.WriteLine(" 70");
                        sw.WriteLine("  0");
                        sw.WriteLine("  6");
                        sw.WriteLine("CONTINUOUS");
                        sw.WriteLine(" 62");
                        sw.WriteLine("  8");
                        sw.WriteLine("  0");
                        sw.WriteLine("ENDTAB");
                        sw.WriteLine("  0");
                        sw.WriteLine("ENDSEC");

                        // entities
                        sw.WriteLine("  0");
                        sw.WriteLine("SECTION");
                        sw.WriteLine("  2");
                        sw.WriteLine("ENTITIES");
                        // For each triangle, in this order: three corner POINTs, three corner
                        // labels, a closed POLYLINE through the corners, and the triangle name at
                        // its centroid. A corner shared by several triangles is therefore written
                        // once for each of them.
                        for (int t = 0; t < triangles.Length; t++) {
                            // Point 1
                            sw.WriteLine("  0");
                            sw.WriteLine("POINT");
                            // Group 5 is the entity handle, and group 8 is the layer the entity
                            // belongs to.
                            sw.WriteLine("  5");
                            sw.WriteLine("1");
                            sw.WriteLine("  8");
                            sw.WriteLine(LAYER_TSP_NAME);
                            if (system == 0) {
                                // Drawing x (group 10) takes the triangle's Y field and drawing y
                                // (group 20) takes its X field; every entity below follows the
                                // same rule in both frames.
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YL1.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XL1.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            else {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YG1.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XG1.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");

                            // Point 2
                            sw.WriteLine("  0");
                            sw.WriteLine("POINT");
                            sw.WriteLine("  5");
                            sw.WriteLine(OBJECT_HANDLE++.ToString("X"));
                            sw.WriteLine("  8");
                            sw.WriteLine(LAYER_TSP_NAME);
                            if (system == 0)
                            {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YL2.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XL2.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YG2.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XG2.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");

                            // Point 3
                            sw.WriteLine("  0");
                            sw.WriteLine("POINT");
                            sw.WriteLine("  5");
                            sw.WriteLine(OBJECT_HANDLE++.ToString("X"));
                            sw.WriteLine("  8");
                            sw.WriteLine(LAYER_TSP_NAME);
                            if (system == 0) {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YL3.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XL3.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            else {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YG3.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XG3.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");

                            // Text Point 1
                            sw.WriteLine("  0");
                            sw.WriteLine("TEXT");
                            sw.WriteLine("  5");
                            sw.WriteLine(OBJECT_HANDLE++.ToString("X"));
                            sw.WriteLine("  8");
                            sw.WriteLine(LAYER_TSP_TEXT_NAME);
                            if (system == 0) {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YL1.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XL1.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            else {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YG1.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XG1.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");
                            // Group 40 is the text height and group 1 the label text, here the
                            // name of corner 1.
                            sw.WriteLine(" 40");
                            sw.WriteLine(POINT_RADIUS.ToString("0.0", CultureInfo.InvariantCulture));
                            sw.WriteLine("  1");
                            sw.WriteLine(triangles[t].T1);

                            // Text Point 2
                            sw.WriteLine("  0");
                            sw.WriteLine("TEXT");
                            sw.WriteLine("  5");
                            sw.WriteLine(OBJECT_HANDLE++.ToString("X"));
                            sw.WriteLine("  8");
                            sw.WriteLine(LAYER_TSP_TEXT_NAME);
                            if (system == 0)
                            {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YL2.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XL2.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YG2.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XG2.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");
                            sw.WriteLine(" 40");
                            sw.WriteLine(POINT_RADIUS.ToString("0.0", CultureInfo.InvariantCulture));
                            sw.WriteLine("  1");
                            sw.WriteLine(triangles[t].T2);

                            // Text Point 3
                            sw.WriteLine("  0");
                            sw.WriteLine("TEXT");
                            sw.WriteLine("  5");
                            sw.WriteLine(OBJECT_HANDLE++.ToString("X"));
                            sw.WriteLine("  8");
                            sw.WriteLine(LAYER_TSP_TEXT_NAME);
                            if (system == 0)
                            {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YL3.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XL3.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YG3.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XG3.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");
                            sw.WriteLine(" 40");
                            sw.WriteLine(POINT_RADIUS.ToString("0.0", CultureInfo.InvariantCulture));
                            sw.WriteLine("  1");
                            sw.WriteLine(triangles[t].T3);

                            // Lines
                            sw.WriteLine("  0");
                            // The polyline opens with group 66 set to 1 (vertices follow) and a
                            // 0,0,0 location. Flag 70 = 8 marks it as a 3D polyline, and each
                            // VERTEX below carries flag 32 to match.
                            sw.WriteLine("POLYLINE");
                            sw.WriteLine("  5");
                            sw.WriteLine(OBJECT_HANDLE++.ToString("X"));
                            sw.WriteLine("  8");
                            sw.WriteLine(LAYER_TRIANGLE_NAME);
                            sw.WriteLine(" 66");
                            sw.WriteLine("1");
                            sw.WriteLine(" 10");
                            sw.WriteLine("0.0");
                            sw.WriteLine(" 20");
                            sw.WriteLine("0.0");
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.0");
                            sw.WriteLine(" 70");
                            sw.WriteLine("8");

                            sw.WriteLine("  0");
                            sw.WriteLine("VERTEX");
                            sw.WriteLine("  5");
                            sw.WriteLine(OBJECT_HANDLE++.ToString("X"));
                            sw.WriteLine("  8");
                            sw.WriteLine(LAYER_TRIANGLE_NAME);
                            if (system == 0)
                            {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YL1.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XL1.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            else {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YG1.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XG1.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");
                            sw.WriteLine(" 70");
                            sw.WriteLine("32");

                            sw.WriteLine("  0");
                            sw.WriteLine("VERTEX");
                            sw.WriteLine("  5");
                            sw.WriteLine(OBJECT_HANDLE++.ToString("X"));
                            sw.WriteLine("  8");
                            sw.WriteLine(LAYER_TRIANGLE_NAME);
                            if (system == 0){
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YL2.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XL2.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            else  {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YG2.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XG2.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");
                            sw.WriteLine(" 70");
                            sw.WriteLine("32");

                            sw.WriteLine("  0");
                            sw.WriteLine("VERTEX");
                            sw.WriteLine("  5");
                            sw.WriteLine(OBJECT_HANDLE++.ToString("X"));
                            sw.WriteLine("  8");
                            sw.WriteLine(LAYER_TRIANGLE_NAME);
                            if (system == 0)
                            {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YL3.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XL3.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YG3.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XG3.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");
                            sw.WriteLine(" 70");
                            sw.WriteLine("32");

                            // The fourth vertex repeats corner 1, so the outline runs 1, 2, 3, 1
                            // and is closed.
                            sw.WriteLine("  0");
                            sw.WriteLine("VERTEX");
                            sw.WriteLine("  5");
                            sw.WriteLine(OBJECT_HANDLE++.ToString("X"));
                            sw.WriteLine("  8");
                            sw.WriteLine(LAYER_TRIANGLE_NAME);
                            if (system == 0)
                            {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YL1.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XL1.ToString("0.000", CultureInfo.InvariantCulture));
                            } else {
                                sw.WriteLine(" 10");
                                sw.WriteLine(triangles[t].YG1.ToString("0.000", CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(triangles[t].XG1.ToString("0.000", CultureInfo.InvariantCulture));
                            }
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");
                            sw.WriteLine(" 70");
                            sw.WriteLine("32");

                            sw.WriteLine("  0");
                            // SEQEND ends the polyline's vertex list and takes a handle of its
                            // own.
                            sw.WriteLine("SEQEND");
                            sw.WriteLine("  5");
                            sw.WriteLine(OBJECT_HANDLE++.ToString("X"));

                            // Triangle name
                            sw.WriteLine("  0");
                            sw.WriteLine("TEXT");
                            sw.WriteLine("  5");
                            sw.WriteLine(OBJECT_HANDLE++.ToString("X"));
                            sw.WriteLine("  8");
                            sw.WriteLine(LAYER_TRIANGLE_TEXT_NAME);
                            // The name label sits at the centroid, the mean of the three corners,
                            // e.g. Y values 600000, 600300 and 600600 give 600300.
                            if (system == 0)
                            {
                                sw.WriteLine(" 10");
                                // The centroid is written with Convert.ToString, in full precision,
                                // unlike the "0.000" used for the corners.
                                sw.WriteLine(System.Convert.ToString((triangles[t].YL1 + triangles[t].YL2 + triangles[t].YL3) / 3.0, CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(System.Convert.ToString((triangles[t].XL1 + triangles[t].XL2 + triangles[t].XL3) / 3.0, CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                sw.WriteLine(" 10");
                                sw.WriteLine(System.Convert.ToString((triangles[t].YG1 + triangles[t].YG2 + triangles[t].YG3) / 3.0, CultureInfo.InvariantCulture));
                                sw.WriteLine(" 20");
                                sw.WriteLine(System.Convert.ToString((triangles[t].XG1 + triangles[t].XG2 + triangles[t].XG3) / 3.0, CultureInfo.InvariantCulture));
                            }
                            sw.WriteLine(" 30");
                            sw.WriteLine("0.000");
                            sw.WriteLine(" 40");
                            // Triangle names are drawn 1.5 times as high as the corner labels.
                            sw.WriteLine((1.5 * POINT_RADIUS).ToString("0.0", CultureInfo.InvariantCulture));
                            sw.WriteLine("  1");
                            sw.WriteLine(triangles[t].TIN);
						}

                        // write footer
                        sw.WriteLine("  0");
                        // Closes the ENTITIES section; EOF then ends the drawing.
                        sw.WriteLine("ENDSEC");
                        sw.WriteLine("  0");
                        sw.WriteLine("EOF");

						// Close file
						sw.Close();
						fs.Close();
					}
				}

				// Return
				List<string> filenames = new List<string>();
				// The names are rebuilt from the same base and suffixes, so they match the files
				// written, listed LV03 first and then LV95.
				if (lv03) {
					filenames.Add(outLv03 + "_" + MainForm.LangResx.GetString("expo_msgLv03", MainForm.LangCulture).ToLower() + ".dxf");
				}
				if (lv95) {
					filenames.Add(outLv95 + "_" + MainForm.LangResx.GetString("expo_msgLv95", MainForm.LangCulture).ToLower() + ".dxf");
				}
				return filenames.ToArray();
			}
			catch (Exception) {
				// null reports the failure to btnOk_Click instead of letting the exception
				// through.
				return null;
			}
		}

		#endregion //DXF

        #region ESRI Shapefile

        /// <summary>
        /// Export triangulation, triangle points and spatial index to ESRI Shapefiles.
        /// </summary>
        /// <param name="filename">Name of the ESRI Shapefile file</param>
        /// <param name="lv03">True if Swiss LV03 coordinates shall be output</param>
        /// <param name="lv95">True if Swiss LV95 coordinates shall be output</param>
        /// <returns>File names of all created files, NULL if an error occurs</returns>
		private string[] ExportTinToShapefile(string filename, bool lv03, bool lv95)
		{
			string pathLv03 = Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename);
			// Same base for both frames; each writer appends its own frame and layer suffixes.
			string pathLv95 = Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename);

			// Write spatial index
			List<string> spatialTsp = new List<string>();
			// The spatial index grid goes to <base>_spatial_index.shp and .dbf, one file pair for
			// the whole dataset whatever frames are chosen.
			WriteSidxToShp(pathLv03 + ".shp");
			WriteSidxToDbf(pathLv03 + ".dbf");

			// Write boundaries/triangles
			if (WriteTinToShp(pathLv03 + ".shp", ref spatialTsp, lv03, lv95) == false) {
				// null makes btnOk_Click's AddRange throw, which leads to the export error
				// message.
				return null;
			}
			// WriteTinToShp has to run first, because it fills spatialTsp with the corner entries
			// whose names become the point DBF records, in the same order as the point shapes.
			if (WriteTinToDbf(pathLv03 + ".dbf", spatialTsp, lv03, lv95) == false) {
				return null;
			}

			// Return
			List<string> filenames = new List<string>();
			// Six names per frame: .shp, .shx and .dbf for the triangles and again for the points.
			// The .shx files come from SHPCreate, which creates them alongside each .shp.
			if (lv03) {
				filenames.Add(pathLv03 + "_" + MainForm.LangResx.GetString("expo_msgLv03", MainForm.LangCulture).ToLower() + "_"
					+ MainForm.LangResx.GetString("expo_msgTriangle", MainForm.LangCulture).ToLower() + ".shp");
				filenames.Add(pathLv03 + "_" + MainForm.LangResx.GetString("expo_msgLv03", MainForm.LangCulture).ToLower() + "_"
					+ MainForm.LangResx.GetString("expo_msgTriangle", MainForm.LangCulture).ToLower() + ".shx");
				filenames.Add(pathLv03 + "_" + MainForm.LangResx.GetString("expo_msgLv03", MainForm.LangCulture).ToLower() + "_"
					+ MainForm.LangResx.GetString("expo_msgTriangle", MainForm.LangCulture).ToLower() + ".dbf");
				filenames.Add(pathLv03 + "_" + MainForm.LangResx.GetString("expo_msgLv03", MainForm.LangCulture).ToLower() + "_"
					+ MainForm.LangResx.GetString("expo_msgTsp", MainForm.LangCulture).ToLower() + ".shp");
				filenames.Add(pathLv03 + "_" + MainForm.LangResx.GetString("expo_msgLv03", MainForm.LangCulture).ToLower() + "_"
					+ MainForm.LangResx.GetString("expo_msgTsp", MainForm.LangCulture).ToLower() + ".shx");
				filenames.Add(pathLv03 + "_" + MainForm.LangResx.GetString("expo_msgLv03", MainForm.LangCulture).ToLower() + "_"
					+ MainForm.LangResx.GetString("expo_msgTsp", MainForm.LangCulture).ToLower() + ".dbf");
			}
			if (lv95) {
				filenames.Add(pathLv95 + "_" + MainForm.LangResx.GetString("expo_msgLv95", MainForm.LangCulture).ToLower() + "_"
					+ MainForm.LangResx.GetString("expo_msgTriangle", MainForm.LangCulture).ToLower() + ".shp");
				filenames.Add(pathLv95 + "_" + MainForm.LangResx.GetString("expo_msgLv95", MainForm.LangCulture).ToLower() + "_"
					+ MainForm.LangResx.GetString("expo_msgTriangle", MainForm.LangCulture).ToLower() + ".shx");
				filenames.Add(pathLv95 + "_" + MainForm.LangResx.GetString("expo_msgLv95", MainForm.LangCulture).ToLower() + "_"
					+ MainForm.LangResx.GetString("expo_msgTriangle", MainForm.LangCulture).ToLower() + ".dbf");
				filenames.Add(pathLv95 + "_" + MainForm.LangResx.GetString("expo_msgLv95", MainForm.LangCulture).ToLower() + "_"
					+ MainForm.LangResx.GetString("expo_msgTsp", MainForm.LangCulture).ToLower() + ".shp");
				filenames.Add(pathLv95 + "_" + MainForm.LangResx.GetString("expo_msgLv95", MainForm.LangCulture).ToLower() + "_"
					+ MainForm.LangResx.GetString("expo_msgTsp", MainForm.LangCulture).ToLower() + ".shx");
				filenames.Add(pathLv95 + "_" + MainForm.LangResx.GetString("expo_msgLv95", MainForm.LangCulture).ToLower() + "_"
					+ MainForm.LangResx.GetString("expo_msgTsp", MainForm.LangCulture).ToLower() + ".dbf");
			}
			return filenames.ToArray();
		}

		/// <summary>
		/// Write triangles in Lv03 and Lv95 using methods of ShapeLib.
		/// 
		/// Remarks:
		///		- The items of the DBF file are not set up!
		/// </summary>
		/// <param name="filename">ESRI Shapefile file</param>
		/// <returns></returns>
		private bool WriteTinToShp(string filename, ref List<string> tspList, bool lv03, bool lv95)
		{
			// Writes, per chosen frame, a polygon shapefile of triangles and a point shapefile of
			// their distinct corners. Returns false for the first file that cannot be created or
			// on any exception, and files already written stay on disk.
			try {
				// Get triangles
				FineltraDataset.Triangle[] triangles = this._fineltraDataset.GetTriangles();

				// Write shapefile parts
				for (int system = 0; system < 2; system++) {
					if (((system == 0) && (lv03 == true)) || ((system == 1) && (lv95 == true))) {

						// File for triangles
						string outFilename = Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename);
						if (system == 0) {
							outFilename += "_" + MainForm.LangResx.GetString("expo_msgLv03", MainForm.LangCulture).ToLower() + "_"
								+ MainForm.LangResx.GetString("expo_msgTriangle", MainForm.LangCulture).ToLower() + ".shp";
						}
						else {
							outFilename += "_" + MainForm.LangResx.GetString("expo_msgLv95", MainForm.LangCulture).ToLower() + "_"
								+ MainForm.LangResx.GetString("expo_msgTriangle", MainForm.LangCulture).ToLower() + ".shp";
						}

						// Create new shapefile
						ShapeLib.ShapeType shpType = ShapeLib.ShapeType.Polygon;
						// SHPCreate returns a zero handle when the file cannot be created.
						IntPtr shpHandle = ShapeLib.SHPCreate(outFilename, shpType);
						if (shpHandle.Equals(IntPtr.Zero) == true) {
							return false;
						}
						// Triangle names
						List<string> tspListTri = new List<string>();
						// Write triangles to SHP file
						for (int t = 0; t < triangles.Length; t++) {

							// Point 1
							double[] xValues = new double[4];
							double[] yValues = new double[4];
							// The ring lists corners 1, 3, 2 and repeats corner 1 to close it. As
							// in the DXF export, the Y field becomes shape x and the X field
							// becomes shape y.
							if (system == 0) {
								xValues[0] = triangles[t].YL1;
								yValues[0] = triangles[t].XL1;
								xValues[1] = triangles[t].YL3;
								yValues[1] = triangles[t].XL3;
								xValues[2] = triangles[t].YL2;
								yValues[2] = triangles[t].XL2;
								xValues[3] = xValues[0];
								yValues[3] = yValues[0];
							}
							else {
								xValues[0] = triangles[t].YG1;
								yValues[0] = triangles[t].XG1;
								xValues[1] = triangles[t].YG3;
								yValues[1] = triangles[t].XG3;
								xValues[2] = triangles[t].YG2;
								yValues[2] = triangles[t].XG2;
								xValues[3] = xValues[0];
								yValues[3] = yValues[0];
							}
							// All z values are zero. SHPWriteObject with -1 appends a new record,
							// and the native shape object is freed right after writing.
							IntPtr geometry = ShapeLib.SHPCreateSimpleObject(shpType, 4, xValues, yValues, new double[] { 0, 0, 0, 0 });
							int slot = ShapeLib.SHPWriteObject(shpHandle, -1, geometry);
							ShapeLib.SHPDestroyObject(geometry);

							// Triangle names
							tspListTri.Add(triangles[t].T1 + "/" + xValues[0].ToString() + "/" + yValues[0].ToString());
							tspListTri.Add(triangles[t].T3 + "/" + xValues[1].ToString() + "/" + yValues[1].ToString());
							tspListTri.Add(triangles[t].T2 + "/" + xValues[2].ToString() + "/" + yValues[2].ToString());
						}
						// Close shapefile
						ShapeLib.SHPClose(shpHandle);


						// File for triangle points
						outFilename = Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename);
						if (system == 0) {
							outFilename += "_" + MainForm.LangResx.GetString("expo_msgLv03", MainForm.LangCulture).ToLower() + "_"
								+ MainForm.LangResx.GetString("expo_msgTsp", MainForm.LangCulture).ToLower() + ".shp";
						}
						else {
							outFilename += "_" + MainForm.LangResx.GetString("expo_msgLv95", MainForm.LangCulture).ToLower() + "_"
								+ MainForm.LangResx.GetString("expo_msgTsp", MainForm.LangCulture).ToLower() + ".shp";
						}

						// Create new shapefile
						shpType = ShapeLib.ShapeType.Point;
						shpHandle = ShapeLib.SHPCreate(outFilename, shpType);
						if (shpHandle.Equals(IntPtr.Zero) == true) {
							return false;
						}
						// Triangle names unique
						tspList = new List<string>();
						// Duplicates are dropped by exact string match. A corner shared by several
						// triangles becomes one point, while one name at two different coordinates
						// stays twice; e.g. two triangles sharing an edge give six entries and
						// four points. Contains is a linear search, so the time grows
						// quadratically with the number of corners.
						foreach (string tName in tspListTri) {
							if (tspList.Contains(tName) == false) {
								tspList.Add(tName);
							}
						}
						// Write triangles points to SHP file
						for (int t = 0; t < tspList.Count; t++) {
							// Point
							string[] split = tspList[t].ToString().Split(new char[] { '/' });
							double[] xValues = new double[] { Convert.ToDouble(split[1]) };
							double[] yValues = new double[] { Convert.ToDouble(split[2]) };
							// Each point shape has a single vertex with z zero.
							IntPtr geometry = ShapeLib.SHPCreateSimpleObject(shpType, 1, xValues, yValues, new double[] { 0 });
							int slot = ShapeLib.SHPWriteObject(shpHandle, -1, geometry);
							ShapeLib.SHPDestroyObject(geometry);
						}
						// Close shapefile
						ShapeLib.SHPClose(shpHandle);
					}
				}
				return true;
			}
			catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Write triangle and triangle point names in Lv03 and Lv95 using methods of ShapeLib.
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		private bool WriteTinToDbf(string filename, List<string> tspList, bool lv03, bool lv95)
		{
			// Writes the attribute tables that belong to the shapefiles from WriteTinToShp.
			// Returns false if a file cannot be created or on any exception.
			try {
				// Get triangles
				FineltraDataset.Triangle[] triangles = this._fineltraDataset.GetTriangles();

				// Write shapefile parts
				for (int system = 0; system < 2; system++) {
					if (((system == 0) && (lv03 == true)) || ((system == 1) && (lv95 == true))) {
						// File for triangles
						string outFilename = Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename);
						if (system == 0) {
							outFilename += "_" + MainForm.LangResx.GetString("expo_msgLv03", MainForm.LangCulture).ToLower() + "_"
								+ MainForm.LangResx.GetString("expo_msgTriangle", MainForm.LangCulture).ToLower() + ".dbf";
						}
						else {
							outFilename += "_" + MainForm.LangResx.GetString("expo_msgLv95", MainForm.LangCulture).ToLower() + "_"
								+ MainForm.LangResx.GetString("expo_msgTriangle", MainForm.LangCulture).ToLower() + ".dbf";
						}

						// Create new shapefile
						IntPtr dbfHandle = ShapeLib.DBFCreate(outFilename);
						if (dbfHandle.Equals(IntPtr.Zero) == true) {
							return false;
						}
						// One string field, 25 characters wide, named by the expo_msgName text.
						// Record t holds triangle t's TIN, which matches the shape order written
						// by WriteTinToShp.
						ShapeLib.DBFAddField(dbfHandle, MainForm.LangResx.GetString("expo_msgName", MainForm.LangCulture), ShapeLib.DBFFieldType.FTString, Convert.ToInt32(25), 0);
						for (int t = 0; t < triangles.Length; t++) {
							ShapeLib.DBFWriteStringAttribute(dbfHandle, t, 0, triangles[t].TIN);
						}
						ShapeLib.DBFClose(dbfHandle);


						// File for triangle points
						outFilename = Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename);
						if (system == 0) {
							outFilename += "_" + MainForm.LangResx.GetString("expo_msgLv03", MainForm.LangCulture).ToLower() + "_"
								+ MainForm.LangResx.GetString("expo_msgTsp", MainForm.LangCulture).ToLower() + ".dbf";
						}
						else {
							outFilename += "_" + MainForm.LangResx.GetString("expo_msgLv95", MainForm.LangCulture).ToLower() + "_"
								+ MainForm.LangResx.GetString("expo_msgTsp", MainForm.LangCulture).ToLower() + ".dbf";
						}

						// Create new shapefile
						dbfHandle = ShapeLib.DBFCreate(outFilename);
						if (dbfHandle.Equals(IntPtr.Zero) == true) {
							return false;
						}
						ShapeLib.DBFAddField(dbfHandle, MainForm.LangResx.GetString("expo_msgName", MainForm.LangCulture), ShapeLib.DBFFieldType.FTString, Convert.ToInt32(25), 0);
						for (int t = 0; t < tspList.Count; t++) {
							// Record t takes the name part, before the first '/', of entry t, so
							// it lines up with point shape t.
							ShapeLib.DBFWriteStringAttribute(dbfHandle, t, 0, tspList[t].ToString().Split(new char[] { '/' })[0]);
						}
						ShapeLib.DBFClose(dbfHandle);
					}
				}
				return true;
			}
			catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Write spatial index to shapefie using methods of ShapeLib.
		/// 
		/// Remarks:
		///		- The items of the DBF file are not set up!
		/// </summary>
		/// <param name="filename">ESRI Shapefile file</param>
		/// <returns></returns>
		private bool WriteSidxToShp(string filename)
		{
			// Writes one square polygon per spatial-index cell to <base>_spatial_index.shp.
			// Returns false if the file cannot be created or if anything throws.
			try {
				// Get spatial index
				double x0, y0, cellSize;
				int cellCountX, cellCountY;
				// Only the grid geometry is used here: the origin x0/y0, the cell counts and the
				// cell size.
				this._fineltraDataset.GetSpatialIndex(out x0, out y0, out cellCountX, out cellCountY, out cellSize);

				// Create shp file
				string newfilename = Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename) + "_spatial_index.shp";
				ShapeLib.ShapeType shpType = ShapeLib.ShapeType.Polygon;
				IntPtr shpHandle = ShapeLib.SHPCreate(newfilename, shpType);
				if (shpHandle.Equals(IntPtr.Zero) == true) {
					return false;
				}
				// Write index cells to SHP file
				for (int y = 0; y < cellCountY; y++) { // from southside
					// Rows start at y0 and go up, columns start at x0 and go right, so records
					// follow row by row. WriteSidxToDbf walks the cells the same way, which keeps
					// the records aligned.
					for (int x = 0; x < cellCountX; x++) {
						double[] xValues = new double[5];
						double[] yValues = new double[5];
						// Ring corners run lower left, upper left, upper right, lower right and
						// back to lower left. E.g. x0=2480000, y0=1070000, cellSize 1000, x=2, y=1
						// give x from 2482000 to 2483000 and y from 1071000 to 1072000.
						xValues[0] = x0 + Convert.ToDouble(x) * cellSize;
						xValues[1] = x0 + Convert.ToDouble(x) * cellSize;
						xValues[2] = x0 + cellSize + Convert.ToDouble(x) * cellSize;
						xValues[3] = x0 + cellSize + Convert.ToDouble(x) * cellSize;
						xValues[4] = x0 + Convert.ToDouble(x) * cellSize;
						yValues[0] = y0 + Convert.ToDouble(y) * cellSize;
						yValues[1] = y0 + cellSize + Convert.ToDouble(y) * cellSize;
						yValues[2] = y0 + cellSize + Convert.ToDouble(y) * cellSize;
						yValues[3] = y0 + Convert.ToDouble(y) * cellSize;
						yValues[4] = y0 + Convert.ToDouble(y) * cellSize;

						// A null z array is passed here, unlike the zero arrays used for the
						// triangle shapes.
						IntPtr geometry = ShapeLib.SHPCreateSimpleObject(shpType, 5, xValues, yValues, null);
						int slot = ShapeLib.SHPWriteObject(shpHandle, -1, geometry);
						ShapeLib.SHPDestroyObject(geometry);
					}
				}
				// Close shapefile
				ShapeLib.SHPClose(shpHandle);

				return true;
			}
			catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Write spatial index to dbf using methods of ShapeLib.
		/// </summary>
		/// <param name="filename">ESRI Shapefile file</param>
		/// <returns></returns>
		private bool WriteSidxToDbf(string filename)
		{
			// Writes one record per index cell that lists the triangles registered in that cell.
			try {
				double x0, y0, cellSize;
				int cellCountX, cellCountY;
				// The returned array is indexed [row, column], that is [y, x].
				FineltraDataset.SpatialIndex[,] spatialIndex = this._fineltraDataset.GetSpatialIndex(out x0, out y0, out cellCountX, out cellCountY, out cellSize);
				// Create new shapefile
				IntPtr dbfHandle = ShapeLib.DBFCreate(Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar +
					Path.GetFileNameWithoutExtension(filename) + "_spatial_index.dbf");
				if (dbfHandle.Equals(IntPtr.Zero) == true) {
					return false;
				}
				// Write header
				ShapeLib.DBFAddField(dbfHandle, MainForm.LangResx.GetString("expo_msgTriangle", MainForm.LangCulture), ShapeLib.DBFFieldType.FTString, 250, 0);
				// Write triangles index
				int dbfIndex = 0;
				for (int y = 0; y < cellCountY; y++) { // from southside
					for (int x = 0; x < cellCountX; x++) {
						// Write indices of the contained triangles
						string triangles = "";
						// Indices are joined with commas and the trailing comma is removed, e.g.
						// {4, 7, 9} gives "4,7,9". A cell without triangles gets an empty string,
						// and the field holds up to 250 characters.
						for (int i = 0; i < spatialIndex[y, x].triangleIndex.Length; i++) {
							triangles += spatialIndex[y, x].triangleIndex[i].ToString() + ",";
						}
						if (triangles.Length > 0) {
							triangles = triangles.Substring(0, triangles.Length - 1);
						}
						ShapeLib.DBFWriteStringAttribute(dbfHandle, dbfIndex, 0, triangles);
						dbfIndex++;
					}
				}
				// Close shapefile
				ShapeLib.DBFClose(dbfHandle);
				return true;
			}
			catch (Exception) {
				return false;
			}
		}
		#endregion // ESRI Shapefile

        #region FINELTRA test file

        /// <summary>
        /// Export triangulation to FINELTRA test file.
        /// </summary>
        /// <param name="filename">Name of the output file</param>
        /// <param name="lv03">True if Swiss LV03 coordinates shall be output</param>
        /// <param name="lv95">True if Swiss LV95 coordinates shall be output</param>
        /// <returns>File names of all created files</returns>
		private string[] WriteFineltraTestfile(string filename, bool lv03, bool lv95)
		{
			// Get triangles
			FineltraDataset.Triangle[] triangles = this._fineltraDataset.GetTriangles();
			// Writes one text file per chosen frame, with one point at each triangle's centroid,
			// named <base>_<frame text>_test.koo. Exceptions are not caught here and reach
			// btnOk_Click.
			List<string> filenames = new List<string>();

			// Write one test file per reference frame
			for (int system = 0; system < 2; system++) {
				if (((system == 0) && (lv03 == true)) || ((system == 1) && (lv95 == true))) {
					// Output file
					string outFilename = Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename);
					if (system == 0) {
						outFilename += "_" + MainForm.LangResx.GetString("expo_msgLv03", MainForm.LangCulture).ToLower() + "_test.koo";
					}
					else {
						outFilename += "_" + MainForm.LangResx.GetString("expo_msgLv95", MainForm.LangCulture).ToLower() + "_test.koo";
					}
					filenames.Add(outFilename);
					// FileMode.Create overwrites an earlier test file of the same name.
					FileStream fs = new FileStream(outFilename, FileMode.Create, FileAccess.Write);
					StreamWriter sw = new StreamWriter(fs, Encoding.Default);

					// Write contents
					sw.WriteLine("$$PK " + MainForm.LangResx.GetString("expo_msgTestfile", MainForm.LangCulture).Replace("{FILE}", this._fineltraDataset.FileTitle));
					// One line per triangle follows a single $$PK header line, which carries the
					// dataset title in place of {FILE}.
					for (int t = 0; t < triangles.Length; t++) {
						double x = 0, y = 0;
						if (system == 0) {
							x += triangles[t].YL1;
							y += triangles[t].XL1;
							x += triangles[t].YL3;
							y += triangles[t].XL3;
							x += triangles[t].YL2;
							y += triangles[t].XL2;
						}
						else {
							x += triangles[t].YG1;
							y += triangles[t].XG1;
							x += triangles[t].YG3;
							y += triangles[t].XG3;
							x += triangles[t].YG2;
							y += triangles[t].XG2;
						}
						// Mean of the three corners, summed in the 1, 3, 2 order used for the
						// shapes, with x taken from the Y fields and y from the X fields.
						x /= 3; y /= 3;
						// Each line is 56 characters wide: the name padded or cut to 10
						// characters, 22 spaces, then x and y with four decimals, each
						// right-aligned in 12 characters and using the current culture's
						// separator. E.g. name "T12" and x 2600000.25 give "T12" plus 7 spaces, 22
						// spaces, then "2600000.2500".
						string id = triangles[t].TIN;
						sw.WriteLine(id.PadRight(10).Substring(0, 10) + new string(' ', 22) + x.ToString("0.0000").PadLeft(12) +
							y.ToString("0.0000").PadLeft(12));
					}

					// Close file
					sw.Close();
					fs.Close();
				}
			}

			// Return
			return filenames.ToArray();
		}

		#endregion // FINELTRA test file

		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit dispose; the base class
			// disposal runs in both cases.
			if (disposing)
			{
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportWindow));
			this.panBottom = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.grpDataset = new System.Windows.Forms.GroupBox();
			this.btnFile = new System.Windows.Forms.Button();
			this.lblDetails = new System.Windows.Forms.Label();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.lblFile = new System.Windows.Forms.Label();
			this.grpOutput = new System.Windows.Forms.GroupBox();
			this.chkOutputTestfile = new System.Windows.Forms.CheckBox();
			this.lblOption = new System.Windows.Forms.Label();
			this.chkOutFrameLv95 = new System.Windows.Forms.CheckBox();
			this.chkOutFrameLv03 = new System.Windows.Forms.CheckBox();
			this.lblOutFrame = new System.Windows.Forms.Label();
			this.lblOutput = new System.Windows.Forms.Label();
			this.txtOutput = new System.Windows.Forms.TextBox();
			this.btnOutput = new System.Windows.Forms.Button();
			this.panBottom.SuspendLayout();
			this.grpDataset.SuspendLayout();
			this.grpOutput.SuspendLayout();
			this.SuspendLayout();
			// 
			// panBottom
			// 
			this.panBottom.Controls.Add(this.btnCancel);
			this.panBottom.Controls.Add(this.btnOk);
			this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panBottom.Location = new System.Drawing.Point(0, 361);
			this.panBottom.Name = "panBottom";
			this.panBottom.Size = new System.Drawing.Size(514, 39);
			this.panBottom.TabIndex = 38;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(424, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOk.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnOk.Enabled = false;
			this.btnOk.Location = new System.Drawing.Point(336, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Export";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// grpDataset
			// 
			this.grpDataset.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpDataset.Controls.Add(this.btnFile);
			this.grpDataset.Controls.Add(this.lblDetails);
			this.grpDataset.Controls.Add(this.txtFile);
			this.grpDataset.Controls.Add(this.lblFile);
			this.grpDataset.Location = new System.Drawing.Point(8, 8);
			this.grpDataset.Name = "grpDataset";
			this.grpDataset.Size = new System.Drawing.Size(497, 168);
			this.grpDataset.TabIndex = 95;
			this.grpDataset.TabStop = false;
			this.grpDataset.Text = "Transformation datatset";
			// 
			// btnFile
			// 
			this.btnFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFile.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.folder_open;
			this.btnFile.Location = new System.Drawing.Point(448, 38);
			this.btnFile.Name = "btnFile";
			this.btnFile.Size = new System.Drawing.Size(32, 24);
			this.btnFile.TabIndex = 1;
			this.btnFile.UseVisualStyleBackColor = true;
			this.btnFile.Click += new System.EventHandler(this.btnFile_Click);
			// 
			// lblDetails
			// 
			this.lblDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblDetails.Location = new System.Drawing.Point(16, 72);
			this.lblDetails.Name = "lblDetails";
			this.lblDetails.Size = new System.Drawing.Size(464, 88);
			this.lblDetails.TabIndex = 91;
			// 
			// txtFile
			// 
			this.txtFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtFile.Location = new System.Drawing.Point(16, 40);
			this.txtFile.Name = "txtFile";
			this.txtFile.Size = new System.Drawing.Size(424, 20);
			this.txtFile.TabIndex = 0;
			this.txtFile.TextChanged += new System.EventHandler(this.txtFile_TextChanged);
			this.txtFile.DoubleClick += new System.EventHandler(this.txtFile_DoubleClick);
			// 
			// lblFile
			// 
			this.lblFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblFile.Location = new System.Drawing.Point(16, 24);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(472, 16);
			this.lblFile.TabIndex = 89;
			this.lblFile.Text = "Dataset file:";
			// 
			// grpOutput
			// 
			this.grpOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpOutput.Controls.Add(this.chkOutputTestfile);
			this.grpOutput.Controls.Add(this.lblOption);
			this.grpOutput.Controls.Add(this.chkOutFrameLv95);
			this.grpOutput.Controls.Add(this.chkOutFrameLv03);
			this.grpOutput.Controls.Add(this.lblOutFrame);
			this.grpOutput.Controls.Add(this.lblOutput);
			this.grpOutput.Controls.Add(this.txtOutput);
			this.grpOutput.Controls.Add(this.btnOutput);
			this.grpOutput.Location = new System.Drawing.Point(8, 184);
			this.grpOutput.Name = "grpOutput";
			this.grpOutput.Size = new System.Drawing.Size(497, 168);
			this.grpOutput.TabIndex = 96;
			this.grpOutput.TabStop = false;
			this.grpOutput.Text = "Export";
			// 
			// chkOutputTestfile
			// 
			this.chkOutputTestfile.AutoSize = true;
			this.chkOutputTestfile.Location = new System.Drawing.Point(16, 136);
			this.chkOutputTestfile.Name = "chkOutputTestfile";
			this.chkOutputTestfile.Size = new System.Drawing.Size(332, 17);
			this.chkOutputTestfile.TabIndex = 76;
			this.chkOutputTestfile.Text = "Generate a FINELTRA test file (1 point per triangle, LTOP format)";
			this.chkOutputTestfile.UseVisualStyleBackColor = true;
			// 
			// lblOption
			// 
			this.lblOption.Location = new System.Drawing.Point(16, 120);
			this.lblOption.Name = "lblOption";
			this.lblOption.Size = new System.Drawing.Size(88, 16);
			this.lblOption.TabIndex = 75;
			this.lblOption.Text = "Option:";
			// 
			// chkOutFrameLv95
			// 
			this.chkOutFrameLv95.AutoSize = true;
			this.chkOutFrameLv95.Location = new System.Drawing.Point(248, 40);
			this.chkOutFrameLv95.Name = "chkOutFrameLv95";
			this.chkOutFrameLv95.Size = new System.Drawing.Size(51, 17);
			this.chkOutFrameLv95.TabIndex = 74;
			this.chkOutFrameLv95.Text = "LV95";
			this.chkOutFrameLv95.UseVisualStyleBackColor = true;
			// 
			// chkOutFrameLv03
			// 
			this.chkOutFrameLv03.AutoSize = true;
			this.chkOutFrameLv03.Location = new System.Drawing.Point(16, 40);
			this.chkOutFrameLv03.Name = "chkOutFrameLv03";
			this.chkOutFrameLv03.Size = new System.Drawing.Size(51, 17);
			this.chkOutFrameLv03.TabIndex = 73;
			this.chkOutFrameLv03.Text = "LV03";
			this.chkOutFrameLv03.UseVisualStyleBackColor = true;
			// 
			// lblOutFrame
			// 
			this.lblOutFrame.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblOutFrame.Location = new System.Drawing.Point(16, 24);
			this.lblOutFrame.Name = "lblOutFrame";
			this.lblOutFrame.Size = new System.Drawing.Size(472, 16);
			this.lblOutFrame.TabIndex = 70;
			this.lblOutFrame.Text = "Output reference frame:";
			// 
			// lblOutput
			// 
			this.lblOutput.Location = new System.Drawing.Point(16, 72);
			this.lblOutput.Name = "lblOutput";
			this.lblOutput.Size = new System.Drawing.Size(256, 16);
			this.lblOutput.TabIndex = 69;
			this.lblOutput.Text = "Output file:";
			// 
			// txtOutput
			// 
			this.txtOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtOutput.Location = new System.Drawing.Point(16, 88);
			this.txtOutput.Name = "txtOutput";
			this.txtOutput.Size = new System.Drawing.Size(424, 20);
			this.txtOutput.TabIndex = 12;
			this.txtOutput.DoubleClick += new System.EventHandler(this.txtOutput_DoubleClick);
			// 
			// btnOutput
			// 
			this.btnOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOutput.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.save;
			this.btnOutput.Location = new System.Drawing.Point(448, 86);
			this.btnOutput.Name = "btnOutput";
			this.btnOutput.Size = new System.Drawing.Size(32, 24);
			this.btnOutput.TabIndex = 13;
			this.btnOutput.UseVisualStyleBackColor = true;
			this.btnOutput.Click += new System.EventHandler(this.btnOutput_Click);
			// 
			// ExportWindow
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(514, 400);
			this.Controls.Add(this.grpOutput);
			this.Controls.Add(this.grpDataset);
			this.Controls.Add(this.panBottom);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ExportWindow";
			this.panBottom.ResumeLayout(false);
			this.grpDataset.ResumeLayout(false);
			this.grpDataset.PerformLayout();
			this.grpOutput.ResumeLayout(false);
			this.grpOutput.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion // Designer generated code

		#endregion
	}
}
