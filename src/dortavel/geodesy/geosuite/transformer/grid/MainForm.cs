/*
 * Collects the settings for building an interpolation grid: transformation type and dataset,
 * perimeter extents, cell size, interpolation function, output file, name and description. On OK
 * it either writes an imported easting/northing grid set straight to the output file, or stores a
 * GridSettings object on the GridTransformer it was given and closes with OK so the caller can
 * build the grid. Selections cascade through event handlers: the type fills the dataset and
 * perimeter lists, the dataset fills the details label and refreshes the perimeter, and the
 * perimeter either unlocks manual extents or starts a worker thread that computes them. That
 * thread reads and writes controls only through Invoke-based accessors. Control texts are
 * localized through the static UpdateUI, which other windows also use, and favorites are kept in
 * the transformer and saved with the settings on OK.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Reflection;
using System.IO;

using dortavel.geodesy.transint;
using dortavel.geodesy.transint.transformation;
using dortavel.geodesy.transint.framework;

using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.geosuite.transformer.transint;

namespace dortavel.geodesy.geosuite.transformer.grid
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblN;
		private System.Windows.Forms.Label lblE;
		private System.Windows.Forms.TextBox txtNmax;
		private System.Windows.Forms.TextBox txtEmax;
		private System.Windows.Forms.TextBox txtNmin;
		private System.Windows.Forms.TextBox txtEmin;
		private System.Windows.Forms.Panel panBottom;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnOutput;
		private System.Windows.Forms.TextBox txtOutput;
		private System.Windows.Forms.Label lblOutput;
		private System.Windows.Forms.Label lblPerimeter;
		private System.Windows.Forms.Label lblCellSize;
		private System.Windows.Forms.TextBox txtCellSize;
		private System.Windows.Forms.GroupBox grpGridSettings;
		private System.Windows.Forms.GroupBox grpOutput;
		private System.Windows.Forms.Label lblMax;
		private System.Windows.Forms.Label lblMin;
		private System.Windows.Forms.Label lblUpperRight;
		private System.Windows.Forms.Label lblLowerLeft;
		private System.Windows.Forms.Label lblDescr;
		private System.Windows.Forms.TextBox txtDescr;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.ToolStrip tsStandard;
		private System.Windows.Forms.ToolStripButton tsFavAdd;
		private System.Windows.Forms.ToolStripComboBox tsFavList;
		private System.Windows.Forms.ToolStripButton tsFavDel;
		private System.Windows.Forms.ToolStripSeparator tsSep0;
		private System.Windows.Forms.ToolStripButton tsPlay;
		private System.Windows.Forms.ComboBox cboPerimeter;
		private System.Windows.Forms.GroupBox grpTrans;
		private System.Windows.Forms.Label lblTransDataset;
		private System.Windows.Forms.ComboBox cboTransType;
		private System.Windows.Forms.Label lblTransType;
		private System.Windows.Forms.ComboBox cboTransDataset;
		private System.Windows.Forms.Label lblDatasetDetails;
		private System.Windows.Forms.ComboBox cboIntFunc;
		private System.Windows.Forms.Label lblIntFunc;
		private System.Windows.Forms.SaveFileDialog saveDlg;
        private System.Windows.Forms.Button btnMerge;
        private System.Windows.Forms.Button btnImport;

	    #region Private static fields

		/// <summary>
		/// Static and shared by every form that UpdateUI localizes, including the parameter window
		/// opened by CreateDataset. All keys start with a short form prefix such as "main_" or
		/// "para_".
		/// </summary>
		private static System.Resources.ResourceManager	_langResx	= new System.Resources.ResourceManager("dortavel.geodesy.geosuite.transformer.grid.Localization.Language", System.Reflection.Assembly.GetExecutingAssembly());
		/// <summary>
		/// Starts as the current UI culture and is replaced whenever LangId is set. Every lookup
		/// through LangCulture or _language uses it.
		/// </summary>
		private static System.Globalization.CultureInfo	_language	= CultureInfo.CurrentUICulture;
	

		#endregion

		#region Private constructs

		/// <summary>
		/// Tells CheckFormInputs which caller it is validating for: the OK button or adding a
		/// favorite.
		/// </summary>
		private enum CheckFormInputsType { Execution = 0, AddFavorite = 1 }

		/// <summary>
		/// These delegates let the Invoke-based accessors near ComputeExtents call themselves again
		/// on the UI thread when they are reached from the worker thread.
		/// </summary>
		private delegate int GetPerimeterTypeCallback();
		private delegate int GetTransDatasetCallback();
		private delegate string GetTransTypeCallback();
		private delegate TransformerSettings GetTransformerSettingsCallback();
		private delegate void SetExtentsCallback(double[] lowerLeft, double[] upperRight);

		#endregion

		#region "Public fields"

		/// <summary>
		/// Set by the constructor and dereferenced in Load, so it must not be null. It supplies the
		/// initial settings, the favorites store and WriteInputGridFile.
		/// </summary>
		internal GridTransformer _transformer = null;
		/// <summary>
		/// Holds the user-defined TRANSINT dataset, which is the last "new dataset" entry in
		/// cboTransDataset. CreateDataset or SetSettingsToGui builds it, and it stays null until
		/// then.
		/// </summary>
		internal Transformer _baseTransformer = null;
		/// <summary>
		/// Filled by btnImport_Click. btnOk_Click writes it out when the imported type is selected.
		/// </summary>
		InterpolationGridSet _importedGridSet = null;

		/// <summary>
		/// The index in these lists matches the index in cboTransDataset for the matching type.
		/// ReadDatasets fills them.
		/// </summary>
		private List<TransformerSettings> _reframeSettings = new List<TransformerSettings> ();
		/// <summary>
		/// The TRANSINT combo has one more item than this list: the trailing "new dataset" entry,
		/// which maps to _baseTransformer instead.
		/// </summary>
		private List<TransformerSettings> _transintSettings = new List<TransformerSettings> ();

		#endregion

		#region "Public static properties"

		internal static ResourceManager LangResx
		{
			get{ return _langResx; }
		}

		internal static String LangId
		{
			// Returns the lower-cased two-letter code of the current culture, for example "de" for
			// a German culture. FormClosing saves this value.
			get{ return _language.TwoLetterISOLanguageName.ToLower(); }
			set
			{
                // The second argument makes the culture use the user's overridden regional
                // settings. An unknown name throws CultureNotFoundException before _language
                // changes.
                _language = new System.Globalization.CultureInfo(value, true);
			}
		}

		internal static System.Globalization.CultureInfo LangCulture
		{
			get{ return _language; }
		}
		
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// The language is set after InitializeComponent but before Load, so the UpdateUI call in
        /// Load already uses it. Because the language is static, setting it affects every form
        /// localized afterwards.
        /// </summary>
        internal MainForm(GridTransformer transformer, string langId, bool batchMode)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _transformer = transformer;
            LangId = langId;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.lblN = new System.Windows.Forms.Label();
			this.lblE = new System.Windows.Forms.Label();
			this.txtNmax = new System.Windows.Forms.TextBox();
			this.txtEmax = new System.Windows.Forms.TextBox();
			this.txtNmin = new System.Windows.Forms.TextBox();
			this.txtEmin = new System.Windows.Forms.TextBox();
			this.panBottom = new System.Windows.Forms.Panel();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnMerge = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.txtOutput = new System.Windows.Forms.TextBox();
			this.lblOutput = new System.Windows.Forms.Label();
			this.lblPerimeter = new System.Windows.Forms.Label();
			this.lblCellSize = new System.Windows.Forms.Label();
			this.txtCellSize = new System.Windows.Forms.TextBox();
			this.grpGridSettings = new System.Windows.Forms.GroupBox();
			this.cboIntFunc = new System.Windows.Forms.ComboBox();
			this.lblIntFunc = new System.Windows.Forms.Label();
			this.cboPerimeter = new System.Windows.Forms.ComboBox();
			this.lblUpperRight = new System.Windows.Forms.Label();
			this.lblLowerLeft = new System.Windows.Forms.Label();
			this.lblMax = new System.Windows.Forms.Label();
			this.lblMin = new System.Windows.Forms.Label();
			this.grpOutput = new System.Windows.Forms.GroupBox();
			this.lblDescr = new System.Windows.Forms.Label();
			this.txtDescr = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.btnOutput = new System.Windows.Forms.Button();
			this.tsStandard = new System.Windows.Forms.ToolStrip();
			this.tsFavAdd = new System.Windows.Forms.ToolStripButton();
			this.tsFavList = new System.Windows.Forms.ToolStripComboBox();
			this.tsFavDel = new System.Windows.Forms.ToolStripButton();
			this.tsSep0 = new System.Windows.Forms.ToolStripSeparator();
			this.tsPlay = new System.Windows.Forms.ToolStripButton();
			this.grpTrans = new System.Windows.Forms.GroupBox();
			this.cboTransDataset = new System.Windows.Forms.ComboBox();
			this.lblTransDataset = new System.Windows.Forms.Label();
			this.cboTransType = new System.Windows.Forms.ComboBox();
			this.lblTransType = new System.Windows.Forms.Label();
			this.lblDatasetDetails = new System.Windows.Forms.Label();
			this.saveDlg = new System.Windows.Forms.SaveFileDialog();
			this.panBottom.SuspendLayout();
			this.grpGridSettings.SuspendLayout();
			this.grpOutput.SuspendLayout();
			this.tsStandard.SuspendLayout();
			this.grpTrans.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblN
			// 
			this.lblN.Location = new System.Drawing.Point(240, 72);
			this.lblN.Name = "lblN";
			this.lblN.Size = new System.Drawing.Size(104, 16);
			this.lblN.TabIndex = 62;
			this.lblN.Text = "N:";
			// 
			// lblE
			// 
			this.lblE.Location = new System.Drawing.Point(128, 72);
			this.lblE.Name = "lblE";
			this.lblE.Size = new System.Drawing.Size(104, 16);
			this.lblE.TabIndex = 61;
			this.lblE.Text = "E:";
			// 
			// txtNmax
			// 
			this.txtNmax.Location = new System.Drawing.Point(240, 112);
			this.txtNmax.Name = "txtNmax";
			this.txtNmax.Size = new System.Drawing.Size(104, 20);
			this.txtNmax.TabIndex = 8;
			// 
			// txtEmax
			// 
			this.txtEmax.Location = new System.Drawing.Point(128, 112);
			this.txtEmax.Name = "txtEmax";
			this.txtEmax.Size = new System.Drawing.Size(104, 20);
			this.txtEmax.TabIndex = 7;
			// 
			// txtNmin
			// 
			this.txtNmin.Location = new System.Drawing.Point(240, 88);
			this.txtNmin.Name = "txtNmin";
			this.txtNmin.Size = new System.Drawing.Size(104, 20);
			this.txtNmin.TabIndex = 6;
			// 
			// txtEmin
			// 
			this.txtEmin.Location = new System.Drawing.Point(128, 88);
			this.txtEmin.Name = "txtEmin";
			this.txtEmin.Size = new System.Drawing.Size(104, 20);
			this.txtEmin.TabIndex = 5;
			// 
			// panBottom
			// 
			this.panBottom.Controls.Add(this.btnImport);
			this.panBottom.Controls.Add(this.btnMerge);
			this.panBottom.Controls.Add(this.btnCancel);
			this.panBottom.Controls.Add(this.btnOk);
			this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panBottom.Location = new System.Drawing.Point(0, 528);
			this.panBottom.Name = "panBottom";
			this.panBottom.Size = new System.Drawing.Size(689, 40);
			this.panBottom.TabIndex = 66;
			// 
			// btnImport
			// 
			this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnImport.Location = new System.Drawing.Point(8, 8);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(80, 23);
			this.btnImport.TabIndex = 3;
			this.btnImport.Text = "Import...";
			this.btnImport.UseVisualStyleBackColor = true;
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnMerge
			// 
			this.btnMerge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnMerge.Location = new System.Drawing.Point(96, 8);
			this.btnMerge.Name = "btnMerge";
			this.btnMerge.Size = new System.Drawing.Size(176, 23);
			this.btnMerge.TabIndex = 2;
			this.btnMerge.Text = "Merge existing grids...";
			this.btnMerge.UseVisualStyleBackColor = true;
			this.btnMerge.Click += new System.EventHandler(this.btnMerge_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(600, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(512, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// txtOutput
			// 
			this.txtOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtOutput.Location = new System.Drawing.Point(16, 120);
			this.txtOutput.Name = "txtOutput";
			this.txtOutput.Size = new System.Drawing.Size(600, 20);
			this.txtOutput.TabIndex = 12;
			this.txtOutput.DoubleClick += new System.EventHandler(this.txtOutput_DoubleClick);
			// 
			// lblOutput
			// 
			this.lblOutput.Location = new System.Drawing.Point(16, 104);
			this.lblOutput.Name = "lblOutput";
			this.lblOutput.Size = new System.Drawing.Size(248, 16);
			this.lblOutput.TabIndex = 69;
			this.lblOutput.Text = "Output file:";
			// 
			// lblPerimeter
			// 
			this.lblPerimeter.Location = new System.Drawing.Point(16, 24);
			this.lblPerimeter.Name = "lblPerimeter";
			this.lblPerimeter.Size = new System.Drawing.Size(496, 16);
			this.lblPerimeter.TabIndex = 71;
			this.lblPerimeter.Text = "Perimeter / grid extents (in input system):";
			// 
			// lblCellSize
			// 
			this.lblCellSize.Location = new System.Drawing.Point(16, 144);
			this.lblCellSize.Name = "lblCellSize";
			this.lblCellSize.Size = new System.Drawing.Size(192, 16);
			this.lblCellSize.TabIndex = 75;
			this.lblCellSize.Text = "Cell size [m]:";
			// 
			// txtCellSize
			// 
			this.txtCellSize.Location = new System.Drawing.Point(16, 160);
			this.txtCellSize.Name = "txtCellSize";
			this.txtCellSize.Size = new System.Drawing.Size(104, 20);
			this.txtCellSize.TabIndex = 9;
			// 
			// grpGridSettings
			// 
			this.grpGridSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.grpGridSettings.Controls.Add(this.cboIntFunc);
			this.grpGridSettings.Controls.Add(this.lblIntFunc);
			this.grpGridSettings.Controls.Add(this.cboPerimeter);
			this.grpGridSettings.Controls.Add(this.lblUpperRight);
			this.grpGridSettings.Controls.Add(this.lblLowerLeft);
			this.grpGridSettings.Controls.Add(this.lblMax);
			this.grpGridSettings.Controls.Add(this.lblMin);
			this.grpGridSettings.Controls.Add(this.lblPerimeter);
			this.grpGridSettings.Controls.Add(this.txtEmin);
			this.grpGridSettings.Controls.Add(this.txtNmin);
			this.grpGridSettings.Controls.Add(this.txtEmax);
			this.grpGridSettings.Controls.Add(this.lblCellSize);
			this.grpGridSettings.Controls.Add(this.txtNmax);
			this.grpGridSettings.Controls.Add(this.txtCellSize);
			this.grpGridSettings.Controls.Add(this.lblE);
			this.grpGridSettings.Controls.Add(this.lblN);
			this.grpGridSettings.Location = new System.Drawing.Point(8, 112);
			this.grpGridSettings.Name = "grpGridSettings";
			this.grpGridSettings.Size = new System.Drawing.Size(672, 240);
			this.grpGridSettings.TabIndex = 79;
			this.grpGridSettings.TabStop = false;
			this.grpGridSettings.Text = "Grid parameters";
			// 
			// cboIntFunc
			// 
			this.cboIntFunc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboIntFunc.FormattingEnabled = true;
			this.cboIntFunc.Items.AddRange(new object[] {
			"Undefined",
			"Bilinear",
			"Biquadratic",
			"Bicubic"});
			this.cboIntFunc.Location = new System.Drawing.Point(16, 208);
			this.cboIntFunc.Name = "cboIntFunc";
			this.cboIntFunc.Size = new System.Drawing.Size(216, 21);
			this.cboIntFunc.TabIndex = 81;
			// 
			// lblIntFunc
			// 
			this.lblIntFunc.Location = new System.Drawing.Point(16, 192);
			this.lblIntFunc.Name = "lblIntFunc";
			this.lblIntFunc.Size = new System.Drawing.Size(216, 16);
			this.lblIntFunc.TabIndex = 82;
			this.lblIntFunc.Text = "Interpolation function:";
			// 
			// cboPerimeter
			// 
			this.cboPerimeter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPerimeter.Enabled = false;
			this.cboPerimeter.FormattingEnabled = true;
			this.cboPerimeter.Location = new System.Drawing.Point(16, 40);
			this.cboPerimeter.Name = "cboPerimeter";
			this.cboPerimeter.Size = new System.Drawing.Size(216, 21);
			this.cboPerimeter.TabIndex = 4;
			this.cboPerimeter.SelectedIndexChanged += new System.EventHandler(this.cboPerimeter_SelectedIndexChanged);
			// 
			// lblUpperRight
			// 
			this.lblUpperRight.Location = new System.Drawing.Point(352, 112);
			this.lblUpperRight.Name = "lblUpperRight";
			this.lblUpperRight.Size = new System.Drawing.Size(184, 16);
			this.lblUpperRight.TabIndex = 80;
			this.lblUpperRight.Text = "(upper right corner)";
			this.lblUpperRight.Visible = false;
			// 
			// lblLowerLeft
			// 
			this.lblLowerLeft.Location = new System.Drawing.Point(352, 88);
			this.lblLowerLeft.Name = "lblLowerLeft";
			this.lblLowerLeft.Size = new System.Drawing.Size(184, 16);
			this.lblLowerLeft.TabIndex = 79;
			this.lblLowerLeft.Text = "lower left corner";
			this.lblLowerLeft.Visible = false;
			// 
			// lblMax
			// 
			this.lblMax.Location = new System.Drawing.Point(32, 112);
			this.lblMax.Name = "lblMax";
			this.lblMax.Size = new System.Drawing.Size(88, 21);
			this.lblMax.TabIndex = 78;
			this.lblMax.Text = "Maximum:";
			// 
			// lblMin
			// 
			this.lblMin.Location = new System.Drawing.Point(32, 88);
			this.lblMin.Name = "lblMin";
			this.lblMin.Size = new System.Drawing.Size(88, 21);
			this.lblMin.TabIndex = 77;
			this.lblMin.Text = "Minimum:";
			// 
			// grpOutput
			// 
			this.grpOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.grpOutput.Controls.Add(this.lblDescr);
			this.grpOutput.Controls.Add(this.txtDescr);
			this.grpOutput.Controls.Add(this.lblName);
			this.grpOutput.Controls.Add(this.txtName);
			this.grpOutput.Controls.Add(this.lblOutput);
			this.grpOutput.Controls.Add(this.txtOutput);
			this.grpOutput.Controls.Add(this.btnOutput);
			this.grpOutput.Location = new System.Drawing.Point(8, 360);
			this.grpOutput.Name = "grpOutput";
			this.grpOutput.Size = new System.Drawing.Size(672, 157);
			this.grpOutput.TabIndex = 80;
			this.grpOutput.TabStop = false;
			this.grpOutput.Text = "Grid definition";
			// 
			// lblDescr
			// 
			this.lblDescr.Location = new System.Drawing.Point(16, 64);
			this.lblDescr.Name = "lblDescr";
			this.lblDescr.Size = new System.Drawing.Size(248, 16);
			this.lblDescr.TabIndex = 73;
			this.lblDescr.Text = "Description:";
			// 
			// txtDescr
			// 
			this.txtDescr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDescr.Location = new System.Drawing.Point(16, 80);
			this.txtDescr.Name = "txtDescr";
			this.txtDescr.Size = new System.Drawing.Size(642, 20);
			this.txtDescr.TabIndex = 11;
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(16, 24);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(248, 16);
			this.lblName.TabIndex = 71;
			this.lblName.Text = "Grid name:";
			// 
			// txtName
			// 
			this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtName.Location = new System.Drawing.Point(16, 40);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(434, 20);
			this.txtName.TabIndex = 10;
			// 
			// btnOutput
			// 
			this.btnOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOutput.Image = global::dortavel.geodesy.geosuite.transformer.grid.Properties.Resources.save;
			this.btnOutput.Location = new System.Drawing.Point(624, 120);
			this.btnOutput.Name = "btnOutput";
			this.btnOutput.Size = new System.Drawing.Size(32, 24);
			this.btnOutput.TabIndex = 13;
			this.btnOutput.UseVisualStyleBackColor = true;
			this.btnOutput.Click += new System.EventHandler(this.btnOutput_Click);
			// 
			// tsStandard
			// 
			this.tsStandard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsFavAdd,
			this.tsFavList,
			this.tsFavDel,
			this.tsSep0,
			this.tsPlay});
			this.tsStandard.Location = new System.Drawing.Point(0, 0);
			this.tsStandard.Name = "tsStandard";
			this.tsStandard.Size = new System.Drawing.Size(689, 25);
			this.tsStandard.TabIndex = 81;
			// 
			// tsFavAdd
			// 
			this.tsFavAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsFavAdd.Image = global::dortavel.geodesy.geosuite.transformer.grid.Properties.Resources.star_add;
			this.tsFavAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsFavAdd.Name = "tsFavAdd";
			this.tsFavAdd.Size = new System.Drawing.Size(23, 22);
			this.tsFavAdd.Text = "tsFavAdd";
			this.tsFavAdd.Click += new System.EventHandler(this.tsFavAdd_Click);
			// 
			// tsFavList
			// 
			this.tsFavList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tsFavList.Name = "tsFavList";
			this.tsFavList.Size = new System.Drawing.Size(200, 25);
			this.tsFavList.Sorted = true;
			this.tsFavList.SelectedIndexChanged += new System.EventHandler(this.tsFavList_SelectedIndexChanged);
			// 
			// tsFavDel
			// 
			this.tsFavDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsFavDel.Enabled = false;
			this.tsFavDel.Image = global::dortavel.geodesy.geosuite.transformer.grid.Properties.Resources.star_remove;
			this.tsFavDel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsFavDel.Name = "tsFavDel";
			this.tsFavDel.Size = new System.Drawing.Size(23, 22);
			this.tsFavDel.Text = "tsFavDel";
			this.tsFavDel.Click += new System.EventHandler(this.tsFavDel_Click);
			// 
			// tsSep0
			// 
			this.tsSep0.Name = "tsSep0";
			this.tsSep0.Size = new System.Drawing.Size(6, 25);
			// 
			// tsPlay
			// 
			this.tsPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsPlay.Enabled = false;
			this.tsPlay.Image = global::dortavel.geodesy.geosuite.transformer.grid.Properties.Resources.control_play;
			this.tsPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsPlay.Name = "tsPlay";
			this.tsPlay.Size = new System.Drawing.Size(23, 22);
			this.tsPlay.Text = "toolStripButton2";
			this.tsPlay.Click += new System.EventHandler(this.tsPlay_Click);
			// 
			// grpTrans
			// 
			this.grpTrans.Controls.Add(this.cboTransDataset);
			this.grpTrans.Controls.Add(this.lblTransDataset);
			this.grpTrans.Controls.Add(this.cboTransType);
			this.grpTrans.Controls.Add(this.lblTransType);
			this.grpTrans.Controls.Add(this.lblDatasetDetails);
			this.grpTrans.Location = new System.Drawing.Point(8, 32);
			this.grpTrans.Name = "grpTrans";
			this.grpTrans.Size = new System.Drawing.Size(672, 72);
			this.grpTrans.TabIndex = 82;
			this.grpTrans.TabStop = false;
			this.grpTrans.Text = "Transformation";
			// 
			// cboTransDataset
			// 
			this.cboTransDataset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTransDataset.FormattingEnabled = true;
			this.cboTransDataset.Location = new System.Drawing.Point(240, 40);
			this.cboTransDataset.Name = "cboTransDataset";
			this.cboTransDataset.Size = new System.Drawing.Size(216, 21);
			this.cboTransDataset.TabIndex = 3;
			this.cboTransDataset.SelectedIndexChanged += new System.EventHandler(this.cboTransDataset_SelectedIndexChanged);
			// 
			// lblTransDataset
			// 
			this.lblTransDataset.Location = new System.Drawing.Point(240, 24);
			this.lblTransDataset.Name = "lblTransDataset";
			this.lblTransDataset.Size = new System.Drawing.Size(160, 16);
			this.lblTransDataset.TabIndex = 83;
			this.lblTransDataset.Text = "Dataset / parameters:";
			// 
			// cboTransType
			// 
			this.cboTransType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTransType.FormattingEnabled = true;
			this.cboTransType.Location = new System.Drawing.Point(16, 40);
			this.cboTransType.Name = "cboTransType";
			this.cboTransType.Size = new System.Drawing.Size(216, 21);
			this.cboTransType.Sorted = true;
			this.cboTransType.TabIndex = 2;
			this.cboTransType.SelectedIndexChanged += new System.EventHandler(this.cboTransType_SelectedIndexChanged);
			// 
			// lblTransType
			// 
			this.lblTransType.Location = new System.Drawing.Point(16, 24);
			this.lblTransType.Name = "lblTransType";
			this.lblTransType.Size = new System.Drawing.Size(88, 21);
			this.lblTransType.TabIndex = 78;
			this.lblTransType.Text = "Type:";
			// 
			// lblDatasetDetails
			// 
			this.lblDatasetDetails.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.lblDatasetDetails.Location = new System.Drawing.Point(464, 24);
			this.lblDatasetDetails.Name = "lblDatasetDetails";
			this.lblDatasetDetails.Size = new System.Drawing.Size(192, 40);
			this.lblDatasetDetails.TabIndex = 86;
			this.lblDatasetDetails.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MainForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(689, 568);
			this.Controls.Add(this.grpTrans);
			this.Controls.Add(this.tsStandard);
			this.Controls.Add(this.grpOutput);
			this.Controls.Add(this.grpGridSettings);
			this.Controls.Add(this.panBottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Interpolation grid generation";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.panBottom.ResumeLayout(false);
			this.grpGridSettings.ResumeLayout(false);
			this.grpGridSettings.PerformLayout();
			this.grpOutput.ResumeLayout(false);
			this.grpOutput.PerformLayout();
			this.tsStandard.ResumeLayout(false);
			this.tsStandard.PerformLayout();
			this.grpTrans.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		
		#region GUI Events

		/// <summary>
		/// The order matters. UpdateUI runs before cboTransType gets its items, so it finds nothing
		/// there to replace, while the four designer items of cboIntFunc are replaced by keys
		/// main_cboIntFunc0..3 where those exist.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
            MainForm.UpdateUI(this);
            cboTransType.Items.Add("REFRAME");
			cboTransType.Items.Add("TRANSINT");
			cboIntFunc.SelectedIndex = 0;
			
			// Favorites and datasets must be loaded before SetSettingsToGui, because that method
			// selects entries by index in lists these calls fill.
			UpdateFavoritesList();
			ReadDatasets();
			
			// Settings already held by the transformer take precedence. Otherwise the last
			// GridSettings saved on OK is restored; SetSettingsToGui ignores a null result.
			if (_transformer.TransformerSettings != null)
            {
				SetSettingsToGui((GridSettings) _transformer.TransformerSettings, true);
            }
			else
            {
                SetSettingsToGui(Serialization.GetSettingFromFile<GridSettings>("GridSettings"), false);
            }
		}

		private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
		    // Saves the two-letter language code so the next start can pass it back in.
		    Properties.Settings.Default.Language = LangId;
            Properties.Settings.Default.Save();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// CheckFormInputs has already shown a message box for the first invalid input it
			// found.
			if (!this.CheckFormInputs(CheckFormInputsType.Execution))
				return;

			// Imported grid set: write it directly to the output grid file
			if (this.cboTransType.SelectedItem.ToString().CompareTo(LangResx.GetString("main_btnImport", LangCulture).TrimEnd('.')) == 0)
			{
				// The comparison above works because UpdateUI set btnImport's text from the same
				// key "main_btnImport", and btnImport_Click added that text, without trailing
				// dots, as a type. This loop repeats the write until it succeeds or the user
				// chooses Cancel.
				bool retry;
				do
				{
					retry = false;
					// The metadata is set inside the loop, so each retry stamps a fresh time. The
					// name, description and output path go on both the set and its first item.
					this._importedGridSet.SetMetadata(this.txtName.Text, this.txtDescr.Text, DateTime.Now);
					this._importedGridSet.GetSubItem(0).SetMetadata(this.txtName.Text, this.txtDescr.Text, DateTime.Now, this.txtOutput.Text);
					try
					{
						this.btnOk.Enabled = false;
						this.Cursor = Cursors.WaitCursor;
						// The wait cursor and disabled OK button stay in place if this throws,
						// because the catch block does not reset them.
						this._importedGridSet.WriteToGeosuiteGrid(this.txtOutput.Text);
						this.Cursor = Cursors.Default;
						MessageBox.Show(this, LangResx.GetString("main_msgImportOk", LangCulture).Replace("{FILE}", this.txtOutput.Text), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
						// Cancel closes the modal dialog but tells the caller there is nothing
						// left to compute, since the file is already written.
						this.DialogResult = DialogResult.Cancel;
					}
					catch (Exception)
					{
						// Cancel is the default button, so pressing Enter ends the retries.
						retry = MessageBox.Show(this, LangResx.GetString("merg_msgGridWriteError", LangCulture).Replace("{FILE}", this.txtOutput.Text), this.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Retry;
					}
				} while (retry);
			}
			// Computed grid: store settings and let the caller build the grid
			else
			{
				// Must be assigned before WriteInputGridFile, which presumably writes from these
				// settings.
				this._transformer.TransformerSettings = this.GetSettingsFromGui();
				// On failure the form stays open with the inputs unchanged so the user can correct
				// them.
				if (this._transformer.WriteInputGridFile())
				{
					// Settings and favorites are saved only on a successful OK. Load reads the
					// "GridSettings" file back next time.
					Serialization.SetSettingToFile<GridSettings>("GridSettings", this._transformer.GridSettings);
					Serialization.SetSettingToFile<Hashtable>("Favorites", this._transformer.Favorites);
					this.btnOk.Enabled = false;
					this.Cursor = Cursors.WaitCursor;
					// Lets the wait cursor and disabled button repaint before the modal dialog
					// closes.
					Application.DoEvents();
					this.DialogResult = DialogResult.OK;
				}
				else
					MessageBox.Show(this, LangResx.GetString("main_msgInputGridError", LangCulture), LangResx.GetString("main_MainForm", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		
		#endregion

		#region Checking methods

		/// <summary>
		/// Runs the checks in a fixed order and stops at the first failure: dataset, cell size,
		/// perimeter choice, extents, extent sizes, interpolation function, name and description,
		/// output file. Each message fills {NAME} with a label's text minus its colon and turns the
		/// literal "\n" pairs in the resource text into line breaks.
		/// </summary>
		private bool CheckFormInputs(CheckFormInputsType checkType)
		{
			// Check for valid perimeter dataset input
			if (this.cboTransDataset.SelectedIndex == -1 || !this.cboTransDataset.Enabled)
			{
				// A disabled dataset combo counts as missing, as does having no selection.
				MessageBox.Show(this, LangResx.GetString("main_msgInputMissingError", LangCulture).Replace("{NAME}", this.lblTransDataset.Text.TrimEnd(':')).Replace("\\n", "\n"), LangResx.GetString("para_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return (false);
			}

			// Check for valid perimeter numerical inputs: cellsize
			double val_cellSize = 0.0;
			// An empty box becomes "0.0", so it fails the greater-than-zero test below with that
			// message rather than with a parse error.
			if (this.txtCellSize.Text.Trim() == "")
				this.txtCellSize.Text = "0.0";
			// TryParse uses the current culture, so the decimal separator follows the user's
			// regional settings.
			if (!double.TryParse(this.txtCellSize.Text, out val_cellSize) || (val_cellSize <= 0.0))
			{
				MessageBox.Show(this, LangResx.GetString("main_msgInputNumericalGt0Error", LangCulture).Replace("{NAME}", this.lblCellSize.Text.TrimEnd(':')).Replace("\\n", "\n"), LangResx.GetString("para_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return (false);
			}

			// Check for valid perimeter inputs: perimeter type
			if (this.cboPerimeter.SelectedIndex == -1)
			{
				MessageBox.Show(this, LangResx.GetString("main_msgInputMissingError", LangCulture).Replace("{NAME}", this.lblPerimeter.Text.TrimEnd(':')).Replace("\\n", "\n"), LangResx.GetString("para_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return (false);
			}

			// Check for valid perimeter numerical inputs: extents
			double val_Emin = 0.0;
			double val_Nmin = 0.0;
			double val_Emax = 0.0;
			double val_Nmax = 0.0;
			// Any perimeter choice other than the main_cboPerimeter_reframe1 text requires all
			// four extent boxes to be filled. cboPerimeter_SelectedIndexChanged clears and
			// disables these boxes for every other choice until the worker thread fills them.
			if (this.cboPerimeter.Text.CompareTo(LangResx.GetString("main_cboPerimeter_reframe1", LangCulture)) != 0)
			{
				if (this.txtEmin.Text == "" || this.txtNmin.Text == "" || this.txtEmax.Text == "" || txtNmax.Text =="")
				{
					MessageBox.Show(this, LangResx.GetString("main_msgInputPerimeterError", LangCulture).Replace("\\n", "\n"), LangResx.GetString("para_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return (false);
				}
			}
			// As with the cell size, an empty box is turned into "0.0" before parsing, both on
			// screen and for the checks below.
			if (this.txtEmin.Text.Trim() == "")
				this.txtEmin.Text = "0.0";
			if (!double.TryParse(this.txtEmin.Text, out val_Emin))
			{
				MessageBox.Show (this, LangResx.GetString("main_msgInputNumericalError", LangCulture).Replace("{NAME}", this.lblE.Text.TrimEnd(':') + " (" + this.lblMin.Text.TrimEnd(':') + ")").Replace("\\n", "\n"), LangResx.GetString("para_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return (false);
			}
			if (this.txtNmin.Text.Trim() == "")
				this.txtNmin.Text = "0.0";
			if (!double.TryParse(this.txtNmin.Text, out val_Nmin))
			{
				MessageBox.Show(this, LangResx.GetString("main_msgInputNumericalError", LangCulture).Replace("{NAME}", this.lblN.Text.TrimEnd(':') + " (" + this.lblMin.Text.TrimEnd(':') + ")").Replace("\\n", "\n"), LangResx.GetString("para_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return (false);
			}
			if (this.txtEmax.Text.Trim() == "")
				this.txtEmax.Text = "0.0";
			if (!double.TryParse(this.txtEmax.Text, out val_Emax))
			{
				MessageBox.Show(this, LangResx.GetString("main_msgInputNumericalError", LangCulture).Replace("{NAME}", this.lblE.Text.TrimEnd(':') + " (" + this.lblMax.Text.TrimEnd(':') + ")").Replace("\\n", "\n"), LangResx.GetString("para_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return (false);
			}
			if (this.txtNmax.Text.Trim() == "")
				this.txtNmax.Text = "0.0";
			if (!double.TryParse(this.txtNmax.Text, out val_Nmax))
			{
				MessageBox.Show(this, LangResx.GetString("main_msgInputNumericalError", LangCulture).Replace("{NAME}", this.lblN.Text.TrimEnd(':') + " (" + this.lblMax.Text.TrimEnd(':') + ")").Replace("\\n", "\n"), LangResx.GetString("para_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return (false);
			}
			// Each side must span at least one cell. For example, Emin 0, Emax 500 and a cell size
			// of 1000 fails. Math.Abs lets a reversed pair pass here; the next two checks catch
			// it.
			if (Math.Abs(val_Emax - val_Emin) < val_cellSize || Math.Abs(val_Nmin - val_Nmax) < val_cellSize)
			{
				MessageBox.Show(this, LangResx.GetString("main_msgInputPerimeterD0Error", LangCulture).Replace("\\n", "\n"), LangResx.GetString("para_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return (false);
			}
			// Minimum must be strictly below maximum, so equal values fail even after the size
			// check.
			if (val_Emin >= val_Emax)
			{
				MessageBox.Show(this, LangResx.GetString("main_msgInputPerimeterMinMaxError", LangCulture).Replace("\\n", "\n"), LangResx.GetString("para_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return (false);
			}
			if (val_Nmin >= val_Nmax)
			{
				MessageBox.Show(this, LangResx.GetString("main_msgInputPerimeterMinMaxError", LangCulture).Replace("\\n", "\n"), LangResx.GetString("para_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return (false);
			}

			// Check for valid output file inputs
			if(this.saveDlg.FilterIndex == 1 && this.cboIntFunc.SelectedIndex == -1)
			{
				MessageBox.Show(this, LangResx.GetString("main_msgInputMissingError", LangCulture).Replace("{NAME}", this.lblIntFunc.Text.TrimEnd(':')).Replace("\\n", "\n"), LangResx.GetString("para_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return (false);
			}
		    if (saveDlg.FilterIndex == 1)
		    {
		        if (txtName.Text.Trim() == "")
		        {
		            MessageBox.Show(this,
		                LangResx.GetString("main_msgInputMissingError", LangCulture)
		                    .Replace("{NAME}", this.lblName.Text.TrimEnd(':'))
		                    .Replace("\\n", "\n"), LangResx.GetString("para_msgInputError", LangCulture),
		                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		            return (false);
		        }
		        // A missing description is not an error: the user may answer Yes to go on without
		        // one.
		        if (txtDescr.Text.Trim() == "")
		        {
		            if (MessageBox.Show(this, LangResx.GetString("main_msgInputDescrMissing", LangCulture).Replace("\\n", "\n"),
		                    LangResx.GetString("para_msgInputError", LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) ==
		                DialogResult.No)
		                return (false);
		        }
		    }
		    // Checked for every format. Only an empty string fails, so a blank-looking path of
		    // spaces passes.
		    if (this.txtOutput.Text == "")
			{
				MessageBox.Show(this, LangResx.GetString("main_msgInputMissingError", LangCulture).Replace("{NAME}", this.lblOutput.Text.TrimEnd(':')).Replace("\\n", "\n"), LangResx.GetString("para_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return (false);
			}

			// All inputs were ok
			return (true);
		}
		
		#endregion

		#region Settings methods
		
		/// <summary>
		/// Builds a new GridSettings from the current controls. btnOk_Click and tsFavAdd_Click both
		/// call it after CheckFormInputs has passed.
		/// </summary>
		private GridSettings GetSettingsFromGui()
        {
			GridSettings settings = new GridSettings();
			
			settings.Name = this.txtName.Text;
			settings.Description = this.txtDescr.Text;
			settings.OutputFile = this.txtOutput.Text;

			// The filter index is only a fallback. The extension below decides the format: ".gsg"
			// in any letter case gives 1, and anything else, including no extension, gives 2. If
			// GetExtension throws on an invalid path, the filter index stays.
			settings.OutputFormat = this.saveDlg.FilterIndex;
			try
            {
				if(Path.GetExtension(settings.OutputFile).ToLowerInvariant().CompareTo(".gsg") == 0)
					settings.OutputFormat = 1;
				else
					settings.OutputFormat = 2;
			}
			catch(Exception) { }


			// Stored as an index into the perimeter list that the current type's resource keys
			// build.
			settings.PerimeterMode = this.cboPerimeter.SelectedIndex;

			// Min and max are swapped if reversed, so Perimeter is always [Emin, Nmin, Emax, Nmax]
			// in ascending order. For example, E boxes of 900 and 100 give E1 100 and E2 900.
			try {
				double val_E1 = double.Parse(this.txtEmin.Text);
				double val_E2 = double.Parse(this.txtEmax.Text);
				if (val_E1 > val_E2) {
					val_E1 = double.Parse(this.txtEmax.Text);
					val_E2 = double.Parse(this.txtEmin.Text);
				}
				double val_N1 = double.Parse(this.txtNmin.Text);
				double val_N2 = double.Parse(this.txtNmax.Text);
				if (val_N1 > val_N2) {
					val_N1 = double.Parse(this.txtNmax.Text);
					val_N2 = double.Parse(this.txtNmin.Text);
				}
                // If any box fails to parse, the catch below replaces the whole array with a fixed
                // default box.
                settings.Perimeter = new double[] { val_E1, val_N1, val_E2, val_N2 };
			}
			catch(Exception) { settings.Perimeter = new double[] { 460000.0, 42000.0, 868000.0, 322000.0 }; }

			// Falls back to 1000 when the text does not parse.
			try { settings.CellSize = double.Parse(this.txtCellSize.Text); }
			catch(Exception) { settings.CellSize = 1000.0; }
			
			settings.InterpolationFunction = this.cboIntFunc.SelectedIndex;

			// The dataset index is taken straight as a list index, which relies on the combo
			// having been filled in list order by cboTransType_SelectedIndexChanged.
			if (this.cboTransType.Text == "REFRAME")
            {
                settings.TransformationSettings = (ReframeSettings)_reframeSettings[cboTransDataset.SelectedIndex];
            }
			else if (this.cboTransType.Text == "TRANSINT")
			{
				// The last item is the "new dataset" entry, whose settings live on
				// _baseTransformer rather than in _transintSettings.
				if (this.cboTransDataset.SelectedIndex == this.cboTransDataset.Items.Count - 1)
				{
                    settings.TransformationSettings = (TransintSettings)this._baseTransformer.TransformerSettings;
				}
				else
					settings.TransformationSettings = (TransintSettings)this._transintSettings[cboTransDataset.SelectedIndex];
			}

			return (settings);
		}

		/// <summary>
		/// Pushes a GridSettings object into the controls. A null argument changes nothing. The
		/// type must be set first, because setting it refills the dataset and perimeter lists that
		/// the later indexes refer to.
		/// </summary>
		private void SetSettingsToGui(GridSettings settings, bool compareWithLocalTemplate)
		{
			if (settings != null)
			{
				this.txtName.Text = settings.Name;
				this.txtDescr.Text = settings.Description;
				this.txtOutput.Text = settings.OutputFile;

				// Restores the filter index that CheckFormInputs and btnOutput_Click read to
				// decide which output fields apply.
				this.saveDlg.FilterIndex = settings.OutputFormat;


				// Uses an exact type comparison, so a subclass of either settings type matches
				// neither branch.
				if (settings.TransformationSettings.GetType() == typeof(ReframeSettings))
				{
					// Setting Text on a drop-down-list combo selects the matching item and raises
					// cboTransType_SelectedIndexChanged, which refills the dataset and perimeter
					// lists.
					this.cboTransType.Text = "REFRAME";
					Application.DoEvents();
					
					// Maps the frame pair back to its index in the order ReadDatasets added them:
					// 0 is LV03_M to LV95 and 1 is the reverse. Any other pair leaves the dataset
					// unselected.
					if (((ReframeSettings) settings.TransformationSettings).InputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_M &&
						((ReframeSettings) settings.TransformationSettings).OutputPlaFrame == ReframeSettings.PlanimetricFrame.LV95)
					{
						this.cboTransDataset.SelectedIndex = 0;
					}
					else if (((ReframeSettings) settings.TransformationSettings).InputPlaFrame == ReframeSettings.PlanimetricFrame.LV95 &&
						((ReframeSettings) settings.TransformationSettings).OutputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_M)
					{
						this.cboTransDataset.SelectedIndex = 1;
					}
				}
				else if (settings.TransformationSettings.GetType() == typeof(TransintSettings))
				{
					this.cboTransType.Text = "TRANSINT";
					Application.DoEvents();
					
					// A named dataset is selected by its display text, which is the DatasetName
					// that the TRANSINT branch of cboTransType_SelectedIndexChanged put in the
					// list.
					if (((TransintSettings) settings.TransformationSettings).DatasetName != null)
						this.cboTransDataset.Text = ((TransintSettings) settings.TransformationSettings).DatasetName;
					else
					{
						// An unnamed dataset is the user-defined one. If building it fails, the
						// previous _baseTransformer is kept.
						try { this._baseTransformer = new TransintTransformer((TransintSettings) settings.TransformationSettings); }
						catch(Exception) { }
						// With the combo disabled, the SelectedIndexChanged it raises skips the
						// CreateDataset dialog and only shows the dataset details. It is enabled
						// again afterwards.
						this.cboTransDataset.Enabled = false;
						this.cboTransDataset.SelectedIndex = this.cboTransDataset.Items.Count - 1;
						this.cboTransDataset_SelectedIndexChanged(null, null);
						this.cboTransDataset.Enabled = true;
					}
				}


				// The extents are written after the perimeter index, because choosing a perimeter
				// other than reframe1 clears the four boxes and may start ComputeExtents.
				this.cboPerimeter.SelectedIndex = settings.PerimeterMode;
                txtEmin.Text = settings.Perimeter[0].ToString();
                txtNmin.Text = settings.Perimeter[1].ToString();
                txtEmax.Text = settings.Perimeter[2].ToString();
                txtNmax.Text = settings.Perimeter[3].ToString();
                this.txtCellSize.Text = settings.CellSize.ToString();

				// An index outside the combo's items throws ArgumentOutOfRangeException here.
				this.cboIntFunc.SelectedIndex = settings.InterpolationFunction;
			}
		}
		
		#endregion

		#region Favorites handlin methods
		
		/// <summary>
		/// Adds the current GUI state as a named favorite, after the same validation that OK uses.
		/// </summary>
		private void tsFavAdd_Click(object sender, System.EventArgs e)
		{
			if (this.CheckFormInputs(CheckFormInputsType.AddFavorite))
			{
				// Ask for the new favorite's name
				InputBox newFavInputBox = new InputBox(LangResx.GetString("inpu_btnOk", _language), LangResx.GetString("inpu_btnCancel", _language));
				string favorite;
				// Loops until the name is new, the user agrees to replace an existing favorite, or
				// the dialog is cancelled, which leaves without changes.
				while (true) {
					if (newFavInputBox.ShowDialog(LangResx.GetString("inpu_msgFavInput", _language).Replace("\\n", "\n"), LangResx.GetString("inpu_msgFavAdd", _language), "", false, false) != DialogResult.OK)
						return;
					favorite = newFavInputBox.InputText;
					if (this._transformer.GetFavoriteByName(favorite) == null)
						break;
					/* If favorite entry already exists, propose to replace existing favorite entry */
					else if (MessageBox.Show (this, LangResx.GetString("inpu_msgFavReplace", _language).Replace("{NAME}", favorite), LangResx.GetString("inpu_msgFavAdd", _language), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
					{
						// Replacing a favorite means removing the old entry first, so AddFavorite
						// below never sees a duplicate name.
						this._transformer.RemoveFavorite(favorite);
						break;
					}
				}

				// Add favorite to local favorites file and store it
				this._transformer.AddFavorite(new Favorite(favorite, (GridSettings) this.GetSettingsFromGui()));
                
				// Update GUI onto new selected favorite
				if (!this.tsFavList.Items.Contains(favorite))
					this.tsFavList.Items.Add(favorite);
				
				// The list is disabled while the new entry is selected, so
				// tsFavList_SelectedIndexChanged does not reload the settings that were just saved
				// into the GUI.
				this.tsFavList.Enabled = false;
				this.tsFavList.SelectedItem = favorite;
				this.tsFavList.Enabled = true;
			}
		}

		/// <summary>
		/// Rebuilds the toolbar list from the transformer's favorites. A null array leaves the list
		/// empty. The list is sorted, so its order does not follow the stored order.
		/// </summary>
		private void UpdateFavoritesList()
		{
			this.tsFavList.Items.Clear();
			Favorite[] favorites = this._transformer.GetFavorites();
			if (favorites != null)
				foreach(Favorite favorite in favorites)
					this.tsFavList.Items.Add(favorite.Name);
		}

		private void tsFavList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Removing the selected entry (delete) raises this with no selection.
            if (tsFavList.Enabled && tsFavList.SelectedItem != null)
            {
                // Set favorite settings to GUI
                var favorite = this._transformer.GetFavoriteByName(this.tsFavList.SelectedItem.ToString());
                // A name without a stored favorite behind it is dropped from the list instead of
                // being applied.
                if (favorite != null)
                    this.SetSettingsToGui((GridSettings) favorite.TransformerSettings, true);
                else
                    this.tsFavList.Items.Remove(this.tsFavList.SelectedItem);
            }
			// Delete and run are only available while a favorite is selected.
			this.tsFavDel.Enabled = (this.tsFavList.SelectedIndex > -1);
			this.tsPlay.Enabled = (this.tsFavList.SelectedIndex > -1);
			// Moves focus to OK, so Enter runs the favorite that was just loaded.
			this.btnOk.Focus();
		}

		/// <summary>
		/// The entry leaves the list only if the transformer confirms it removed the favorite, so
		/// the list and the store stay in step.
		/// </summary>
		private void tsFavDel_Click(object sender, System.EventArgs e)
		{
			// Remove selected entry from favorites inplace listing, ...
			if (this.tsFavList.SelectedItem != null && this._transformer.RemoveFavorite(this.tsFavList.SelectedItem.ToString()))
				this.tsFavList.Items.Remove(this.tsFavList.SelectedItem);
			
			// ... and disable button if no more favorites exists
			this.tsFavDel.Enabled = (this.tsFavList.Items.Count > 0);
		}

		/// <summary>
		/// Runs OK on whatever the GUI now shows, which is the selected favorite as loaded by
		/// tsFavList_SelectedIndexChanged.
		/// </summary>
		private void tsPlay_Click(object sender, System.EventArgs e)
		{
			btnOk_Click(sender, e);
		}
		
		#endregion
		
		#region Methods for multi language handling
		
		/// <summary>
		/// The key prefix is the first four letters of the lower-cased form name after removing
		/// "window" and "box". For example, "MainForm" gives "main_", "ParametersWindow" gives
		/// "para_" and "InputBox" gives "inpu_". The form is localized first, then each top-level
		/// control, in reverse order.
		/// </summary>
		internal static void UpdateUI(Form form)
		{
			string namePrefix = form.Name.ToLower().Replace("window", "").Replace("box", "").PadRight(4).Substring(0, 4).Trim() + "_";
			UpdateUIControl(form, namePrefix);
			for(int i = form.Controls.Count - 1; i >= 0; i--)
				UpdateUIControl(form.Controls[i], namePrefix);
		}

		/// <summary>
		/// Chooses a branch by the exact runtime type, so a subclass of a listed control falls into
		/// the final catch-all branch. Keys are prefix plus control name, prefix plus name plus
		/// item index for list items, or prefix plus Tag for column headers. Menu and strip
		/// branches recurse into their children first, then set the parent's own text.
		/// </summary>
		private static void UpdateUIControl(object parentCtrl, string namePrefix)
		{
			// MenuStrip
			if (parentCtrl.GetType() == typeof(MenuStrip))
			{
				// Each item is cast to ToolStripMenuItem, so this branch expects a menu strip that
				// holds only menu items.
				for(int i = ((MenuStrip) parentCtrl).Items.Count - 1; i >= 0; i--)
					UpdateUIControl((ToolStripMenuItem) ((MenuStrip) parentCtrl).Items[i], namePrefix);
				if (((Control) parentCtrl).Name != "")
					((Control) parentCtrl).Text = LangResx.GetString(namePrefix + ((Control) parentCtrl).Name, _language);
			}
			// ContextMenuStrip
			else if (parentCtrl.GetType() == typeof(ContextMenuStrip))
			{
				for(int i = ((ContextMenuStrip) parentCtrl).Items.Count - 1; i >= 0; i--)
				{
					// Separators are skipped because they cannot be cast to ToolStripMenuItem.
					if (((ContextMenuStrip) parentCtrl).Items[i].GetType() != typeof(ToolStripSeparator))
						UpdateUIControl((ToolStripMenuItem) ((ContextMenuStrip) parentCtrl).Items[i], namePrefix);
				}
				if (((Control) parentCtrl).Name != "")
					((Control) parentCtrl).Text = LangResx.GetString(namePrefix + ((Control) parentCtrl).Name, _language);
			}

			// ToolStripDropDownButton
			else if (parentCtrl.GetType() == typeof(ToolStripDropDownButton))
			{
				// The tooltip repeats the localized text without '&' mnemonic markers; for
				// example, "&Save" becomes "Save".
				for(int i = ((ToolStripDropDownButton) parentCtrl).DropDownItems.Count - 1; i >= 0; i--)
					UpdateUIControl(((ToolStripDropDownButton) parentCtrl).DropDownItems[i], namePrefix);
				if (((ToolStripDropDownButton) parentCtrl).Name != "")
				{
					((ToolStripDropDownButton) parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStripDropDownButton) parentCtrl).Name, _language);
					((ToolStripDropDownButton) parentCtrl).ToolTipText = ((ToolStripDropDownButton) parentCtrl).Text.Replace("&", "");
				}
			}
			else if (parentCtrl.GetType() == typeof(ToolStripDropDownItem))
			{
				if (((ToolStripDropDownItem) parentCtrl).Name != "")
				{
					((ToolStripDropDownItem) parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStripDropDownItem) parentCtrl).Name, _language);
					((ToolStripDropDownItem) parentCtrl).ToolTipText = ((ToolStripDropDownItem) parentCtrl).Text.Replace("&", "");
				}
			}

			// ToolStripMenuItem
			else if (parentCtrl.GetType() == typeof(ToolStripMenuItem))
			{
				for(int i = ((ToolStripMenuItem) parentCtrl).DropDownItems.Count - 1; i >= 0; i--)
					UpdateUIControl(((ToolStripMenuItem) parentCtrl).DropDownItems[i], namePrefix);
				if (((ToolStripMenuItem) parentCtrl).Name != "")
					((ToolStripMenuItem) parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStripMenuItem) parentCtrl).Name, _language);
			}

			// Panels
			else if (parentCtrl.GetType() == typeof(ToolStripPanel))
			{
				for(int i = ((ToolStripPanel) parentCtrl).Controls.Count - 1; i >= 0; i--)
					UpdateUIControl(((ToolStripPanel) parentCtrl).Controls[i], namePrefix);
				if (((ToolStripPanel) parentCtrl).Name != "")
					((ToolStripPanel) parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStripPanel) parentCtrl).Name, _language);
			}

			// ToolStrip
			else if (parentCtrl.GetType() == typeof(ToolStrip))
			{
				// Only buttons, drop-down buttons and combo boxes on a tool strip are localized;
				// separators and any other item types keep their text.
				for(int i = ((ToolStrip) parentCtrl).Items.Count - 1; i >= 0; i--)
				{
					if (((ToolStrip) parentCtrl).Items[i].GetType() == typeof(ToolStripButton))
						UpdateUIControl((ToolStripButton) ((ToolStrip) parentCtrl).Items[i], namePrefix);
					else if (((ToolStrip) parentCtrl).Items[i].GetType() == typeof(ToolStripDropDownButton))
						UpdateUIControl((ToolStripDropDownButton) ((ToolStrip) parentCtrl).Items[i], namePrefix);
					else if (((ToolStrip) parentCtrl).Items[i].GetType() == typeof(ToolStripComboBox))
						UpdateUIControl((ToolStripComboBox) ((ToolStrip) parentCtrl).Items[i], namePrefix);
				}
				if (((ToolStrip) parentCtrl).Name != "")
					((ToolStrip) parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStrip) parentCtrl).Name, _language);
			}

			// ToolStripButton
			else if (parentCtrl.GetType() == typeof(ToolStripButton))
			{
				if (((ToolStripButton) parentCtrl).Name != "")
				{
					((ToolStripButton) parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStripButton) parentCtrl).Name, _language);
					((ToolStripButton) parentCtrl).ToolTipText = ((ToolStripButton) parentCtrl).Text.Replace("&", "");
				}
			}
			
			// ToolStripComboBox
			else if (parentCtrl.GetType() == typeof(ToolStripComboBox))
			{
				// A tool-strip combo keeps its items and text; only its tooltip is localized.
				if (((ToolStripComboBox) parentCtrl).Name != "")
					((ToolStripComboBox) parentCtrl).ToolTipText = LangResx.GetString(namePrefix + ((ToolStripComboBox) parentCtrl).Name, _language).Replace("&", "");
			}

			// TabControl
			else if (parentCtrl.GetType() == typeof(TabControl))
			{
				// Tab pages are handled by the TabPage branch below, which also localizes their
				// children.
				for (int i = ((TabControl) parentCtrl).TabPages.Count - 1; i >= 0; i--)
					UpdateUIControl(((TabControl) parentCtrl).TabPages[i], namePrefix);
			}

			// TabPage and GroupBox
			else if (parentCtrl.GetType() == typeof(TabPage) || parentCtrl.GetType() == typeof(GroupBox))
			{
				// The group's children are localized first, then the group's own caption from
				// prefix plus its name.
				for (int i = ((Control) parentCtrl).Controls.Count - 1; i >= 0; i--)
					UpdateUIControl(((Control) parentCtrl).Controls[i], namePrefix);
				if (((Control) parentCtrl).Name != null)
					((Control) parentCtrl).Text = LangResx.GetString(namePrefix + ((Control) parentCtrl).Name, _language);
			}

			// Panel
			else if (parentCtrl.GetType() == typeof(Panel))
			{
				// A plain panel has no caption of its own, so only its children are localized.
				for (int i = ((Panel)parentCtrl).Controls.Count - 1; i >= 0; i--)
					UpdateUIControl(((Panel)parentCtrl).Controls[i], namePrefix);
			}

			// ListBoxes
			else if (parentCtrl.GetType() == typeof(ListBox))
			{
				// Each item is replaced only if a key for its index exists. Items without a key
				// keep their current text.
				for (int i = ((ListBox) parentCtrl).Items.Count - 1; i >= 0; i--)
				{
					if (((Control) parentCtrl).Name != "")
					{
						string txt = LangResx.GetString(namePrefix + ((Control) parentCtrl).Name + i.ToString(), _language);
						if (txt != null)
							((ListBox) parentCtrl).Items[i] = txt;							
					}
				}
			}

			// ComboBox
			else if (parentCtrl.GetType() == typeof(ComboBox))
			{
				// For example, item 2 of cboIntFunc looks up "main_cboIntFunc2". Items without a
				// key keep their text, so items that Load adds later are never touched.
				for (int i = ((ComboBox) parentCtrl).Items.Count - 1; i >= 0; i--)
				{
					if (((Control) parentCtrl).Name != "")
					{
						string txt = LangResx.GetString(namePrefix + ((Control) parentCtrl).Name + i.ToString(), _language);
						if (txt != null)
							((ComboBox) parentCtrl).Items[i] = txt;							
					}
				}
			}
			
			// ListViews
			else if (parentCtrl.GetType() == typeof(ListView))
			{
				// Columns are matched by their Tag, and the list's context menu, if any, is
				// localized as well.
				for (int i = ((ListView) parentCtrl).Columns.Count - 1; i >= 0; i--)
					UpdateUIControl(((ListView) parentCtrl).Columns[i], namePrefix);
				if (((ListView) parentCtrl).ContextMenuStrip != null)
					UpdateUIControl(((ListView) parentCtrl).ContextMenuStrip, namePrefix);
			}
			
			// ColumnHeaders
			else if (parentCtrl.GetType() == typeof(ColumnHeader))
			{
				if (((ColumnHeader) parentCtrl).Tag != null)
				{
					string txt = LangResx.GetString(namePrefix + ((ColumnHeader) parentCtrl).Tag.ToString(), _language);
					if (txt != null)
						((ColumnHeader) parentCtrl).Text = txt;							
				}
			}
			
			// All other type of controls
			else if (parentCtrl.GetType() != typeof(TextBox) && parentCtrl.GetType() != typeof(ToolStripSeparator))
			{
				if (((Control) parentCtrl).Name != "")
				{
					string txt = LangResx.GetString(namePrefix + ((Control) parentCtrl).Name, _language);
					if (txt != null)
						((Control) parentCtrl).Text = txt;							
				}
				if (((Control) parentCtrl).ContextMenuStrip != null)
					UpdateUIControl(((Control) parentCtrl).ContextMenuStrip, namePrefix);
			}
		}

		#endregion

		#region User input handling methods

		/// <summary>
		/// The order of the two REFRAME entries matters: index 0 is LV03_M to LV95 and index 1 is
		/// the reverse, and SetSettingsToGui and ComputeExtents both rely on those indexes. It
		/// appends without clearing; Load calls it once.
		/// </summary>
		private void ReadDatasets()
		{
			// Add REFRAME datasets
			ReframeSettings lv03_lv95 = new ReframeSettings();
			lv03_lv95.InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M;
			lv03_lv95.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95;
			this._reframeSettings.Add(lv03_lv95);  
			ReframeSettings lv95_lv03 = new ReframeSettings();
			lv95_lv03.InputPlaFrame = ReframeSettings.PlanimetricFrame.LV95;
			lv95_lv03.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M;
			this._reframeSettings.Add(lv95_lv03);  

			// Add TRANSINT datasets
			this._transintSettings.AddRange(this.GetTransintTransformersList(false));
		}

		/// <summary>
		/// Refills the dataset and perimeter lists for the chosen type. The perimeter entries come
		/// from resource keys numbered from 0, for example main_cboPerimeter_reframe0, reframe1 and
		/// so on, and the list stops at the first missing key.
		/// </summary>
		private void cboTransType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboTransType.Text.CompareTo("REFRAME") == 0)
			{
				cboTransDataset.Items.Clear();
				for (int i = 0; i < this._reframeSettings.Count; i++)
					cboTransDataset.Items.Add("CHENyx06: " + this._reframeSettings[i]);
				cboTransDataset.Enabled = (cboTransDataset.Items.Count > 0);

				cboPerimeter.Items.Clear();
				var j = 0;
				while (true)
				{
					string entry = LangResx.GetString("main_cboPerimeter_reframe" + j.ToString(), LangCulture);
					if (entry == null)
						break;
					cboPerimeter.Items.Add(entry);
					j++;
				}
			}
			else if (cboTransType.Text.CompareTo("TRANSINT") == 0)
			{
				cboTransDataset.Items.Clear();
				for (int i = 0; i < this._transintSettings.Count; i++)
					cboTransDataset.Items.Add(((TransintSettings) this._transintSettings[i]).DatasetName);
				// The extra trailing entry is the "new dataset" item that GetSettingsFromGui and
				// GetBaseTransformerSettings map to _baseTransformer.
				cboTransDataset.Items.Add(LangResx.GetString("main_cboTransDatasetNew", LangCulture));
                
				cboPerimeter.Items.Clear();
				var j = 0;
				while (true)
				{
					string entry = LangResx.GetString("main_cboPerimeter_transint" + j.ToString(), LangCulture);
					if (entry == null)
						break;
					cboPerimeter.Items.Add(entry);
					j++;
				}				
			}
			else
			{
                // Show the imported easting and northing grid files
				cboTransDataset.Items.Clear();
				// btnImport_Click sets the tag to the easting and northing paths before it adds
				// this type, so the entry reads for example "east.txt | north.txt". Selecting it
				// raises the dataset handler. The perimeter list keeps its previous entries.
				cboTransDataset.Items.Add(Path.GetFileName(((string[]) btnImport.Tag)[0]) + " | " + Path.GetFileName(((string[]) btnImport.Tag)[1]));
				cboTransDataset.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Collects the TRANSINT dataset settings from *.dat files, first in the shared
		/// application-data folder and then in the current user's folder, in that order. Only
		/// objects whose exact type is TransintSettings are kept, and files that fail to
		/// deserialize are skipped.
		/// </summary>
		private TransformerSettings[] GetTransintTransformersList(bool onlyAllUsers)
		{
			var allUsersTransformers = new List<TransformerSettings> ();
			this.Cursor = Cursors.WaitCursor;

			string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
				   Path.DirectorySeparatorChar + "dortavel" +
				   Path.DirectorySeparatorChar + "GeoSuite" +
				   Path.DirectorySeparatorChar + "Transformers";

			if (Directory.Exists(path))
			{
				string[] fichiers = Directory.GetFiles(path, "*.dat", SearchOption.TopDirectoryOnly);
				foreach (string fichier in fichiers)
				{
					try
					{
						var settings = Serialization.GetSettingFromFile<TransformerSettings>(fichier);
						if (settings.GetType() == typeof(TransintSettings))
							allUsersTransformers.Add(settings);
					}
					catch (Exception ex)
					{
                        string text = ex.Message; // required to avoid warning message
					}
				}
			}

			// Add the current user's datasets
			path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
				   Path.DirectorySeparatorChar + "dortavel" +
				   Path.DirectorySeparatorChar + "GeoSuite" +
				   Path.DirectorySeparatorChar + "Transformers";
            
			if (Directory.Exists(path))
			{
				string[] fichiers = Directory.GetFiles(path, "*.dat", SearchOption.TopDirectoryOnly);
				foreach (string fichier in fichiers)
				{
					try
					{
						TransformerSettings settings = Serialization.GetSettingFromFile<TransformerSettings>(fichier);
						// In the user folder, a file named TransintSettings.dat is skipped, as is
						// any file that deserializes to null.
						if (settings != null && settings.GetType() == typeof(TransintSettings) && Path.GetFileNameWithoutExtension(fichier) != "TransintSettings")
							allUsersTransformers.Add(settings);
					}
					catch (Exception ex)
					{
                        string text = ex.Message; // required to avoid warning message
					}
				}
			}

			// The wait cursor is reset here only; an exception outside the per-file try blocks
			// would leave it set.
			this.Cursor = Cursors.Default;
			return (allUsersTransformers.ToArray());
		}

		/// <summary>
		/// The main_cboPerimeter_reframe1 entry means manual extents, so the four boxes become
		/// editable. Every other entry clears and locks them and computes the extents in the
		/// background.
		/// </summary>
		private void cboPerimeter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboPerimeter.Text.CompareTo(LangResx.GetString("main_cboPerimeter_reframe1", LangCulture)) == 0)
			{
				txtEmax.Enabled = true;
				txtEmin.Enabled = true;
				txtNmax.Enabled = true;
				txtNmin.Enabled = true;
			}
			else
			{
				txtEmax.Enabled = false;
				txtEmin.Enabled = false;
				txtNmax.Enabled = false;
				txtNmin.Enabled = false;
				txtEmax.Text = "";
				txtEmin.Text = "";
				txtNmax.Text = "";
				txtNmin.Text = "";

				// With no selection there is nothing to compute, so no thread is started.
				if(cboPerimeter.SelectedIndex > -1)
				{
					// Compute perimeter extents in a thread
					Thread updatePerimeter = new Thread(new ThreadStart(ComputeExtents));
					updatePerimeter.Start();
				}
			}
		}

		/// <summary>
		/// Runs on a worker thread and ends by writing the boxes only if both corners were found.
		/// Where a branch does not set the corners, for example a REFRAME dataset other than 0 or
		/// 1, the boxes stay empty.
		/// </summary>
		private void ComputeExtents()
		{
			double[] lowerLeft = null;
			double[] upperRight = null;

		    // This runs on the worker thread started in cboPerimeter_SelectedIndexChanged, also from
		    // Load, which Mono raises before the form's own InvokeRequired holds: the accessors below
		    // invoke on the control they read or write. An imported grid set gets the same fixed box
		    // as REFRAME dataset 0.
		    if (GetTransType().CompareTo(btnImport.Text.TrimEnd('.')) == 0)
			{
				// This box and the one for REFRAME dataset 0 are the same. The dataset 1 box below
				// is this one shifted by 2000000 in E and 1000000 in N; for example, 460000
				// becomes 2460000 and 42000 becomes 1042000.
				lowerLeft = new double[] { 460000.0, 42000.0 };
				upperRight = new double[] { 868000.0, 322000.0 };
			}
			else if (GetTransType().CompareTo("REFRAME") == 0)
			{
				if (GetTransDataset() == 0)
				{
					lowerLeft = new double[] { 460000.0, 42000.0 };
					upperRight = new double[] { 868000.0, 322000.0 };
				}
				else if (GetTransDataset() == 1)
				{
					lowerLeft = new double[] { 2460000.0, 1042000.0 };
					upperRight = new double[] { 2868000.0, 1322000.0 };
				}
			}
			else if (GetTransType().CompareTo("TRANSINT") == 0)
			{
				// TRANSINT perimeter index 1 uses the fixed box. Any other index asks transintLib
				// for the bounding box of the dataset's support points.
				if (GetPerimeterType() == 1)
				{
					lowerLeft = new double[] { 460000.0, 42000.0 };
					upperRight = new double[] { 868000.0, 322000.0 };
				}
				else
				{
					try
					{
                        // If the settings are null or have no support points, the corners stay
                        // null and nothing is written.
                        TransintSettings transintSettings = (TransintSettings)GetBaseTransformerSettings();
						if (transintSettings.SupportPoints != null && transintSettings.SupportPoints.Length > 0)
						{
							transintLib lib = new transintLib(LangId);
							// The library works from the settings' XML form, which is loaded
							// before the extents are queried.
							lib.SetTransformation(transintSettings.ToXml());
							lib.GetSupportPointsExtents(false, out lowerLeft, out upperRight);
						}
					}
					catch(Exception)
                    {
                    }
				}
            }

            // Both corners are needed because SetExtents reads from each array.
            if (lowerLeft != null && upperRight != null)
                SetExtents(lowerLeft, upperRight);
        }

        /// <summary>
        /// Reads the type text on the UI thread. Invoke returns an object, so a null result becomes
        /// an empty string, and callers can compare it without a null check.
        /// </summary>
        private string GetTransType()
		{
			if (cboTransType.InvokeRequired)
			{
				var cb = new GetTransTypeCallback(GetTransType);
                return (cboTransType.Invoke(cb) as string)??String.Empty;
			}
			else
				return (cboTransType.Text);
		}

		/// <summary>
		/// Returns -1 when no dataset is selected. ComputeExtents then matches neither REFRAME
		/// index.
		/// </summary>
		private int GetTransDataset()
		{
			if (cboTransDataset.InvokeRequired)
			{
				var cb = new GetTransDatasetCallback(GetTransDataset);
                return ((int)cboTransDataset.Invoke(cb));
			}
			else
				return (cboTransDataset.SelectedIndex);
		}

		private int GetPerimeterType()
		{
			if (cboPerimeter.InvokeRequired)
			{
				var cb = new GetPerimeterTypeCallback(GetPerimeterType);
                return ((int)cboPerimeter.Invoke(cb));
            }
			else
				return (cboPerimeter.SelectedIndex);
		}

		/// <summary>
		/// Writes the computed corners on the UI thread. The boxes are filled only while disabled,
		/// so if the user has meanwhile chosen manual extents, the computed values do not overwrite
		/// the boxes.
		/// </summary>
		private void SetExtents(double[] lowerLeft, double[] upperRight)
		{
			if (txtEmin.InvokeRequired)
			{
				SetExtentsCallback cb = new SetExtentsCallback(SetExtents);
				txtEmin.Invoke(cb, new object[] { lowerLeft, upperRight});
			}
			else if (!this.txtEmin.Enabled)
			{
				// The "0" format rounds to whole units, so 460000.4 shows as "460000".
				this.txtEmin.Text = lowerLeft[0].ToString("0");
				this.txtEmax.Text = upperRight[0].ToString("0");
				this.txtNmin.Text = lowerLeft[1].ToString("0");
				this.txtNmax.Text = upperRight[1].ToString("0");
			}
		}

		/// <summary>
		/// Shows details for the selected dataset, opening the dataset dialog when the "new
		/// dataset" entry is picked, then refreshes the perimeter.
		/// </summary>
		private void cboTransDataset_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboTransType.Text.CompareTo("TRANSINT") == 0)
			{
				// Create new dataset
				if (cboTransDataset.SelectedItem.ToString().CompareTo(LangResx.GetString("main_cboTransDatasetNew", LangCulture)) == 0)
				{
					// A disabled combo means the selection was made by code in SetSettingsToGui,
					// so the dialog is skipped. Details appear only if a user-defined dataset
					// exists.
					if((!cboTransDataset.Enabled || CreateDataset()) && this._baseTransformer != null)
						lblDatasetDetails.Text = this._baseTransformer.TransformerSettings.ToString();
				}
				// Get details of selected dataset
				else
					lblDatasetDetails.Text = this._transintSettings[cboTransDataset.SelectedIndex].ToString();
			}
			else
				lblDatasetDetails.Text = "";
		    string s;
		    var i = 0;
			do
			{
				s = LangResx.GetString("main_cboPerimeter_" + cboTransType.Text.ToLowerInvariant() + i.ToString(), LangCulture);
				i++;
			} while (s != null);

			// Selecting index 0 raises cboPerimeter_SelectedIndexChanged by itself.
			if (cboPerimeter.SelectedIndex == -1)
				cboPerimeter.SelectedIndex = 0;
			// The perimeter can be chosen only once a dataset is selected.
			cboPerimeter.Enabled = (cboTransDataset.SelectedIndex > -1);
			// Called explicitly so the extents are recomputed for the new dataset even when the
			// perimeter index did not change.
			cboPerimeter_SelectedIndexChanged(sender, e);
		}

		/// <summary>
		/// Opens the parameter window to define a TRANSINT dataset. On OK it replaces
		/// _baseTransformer and returns true. For any other type, or on cancel, it returns false
		/// and leaves _baseTransformer unchanged.
		/// </summary>
		private bool CreateDataset()
		{
			if (cboTransType.Text.CompareTo("TRANSINT") == 0)
			{
				this.Cursor = Cursors.WaitCursor;
				
				ParametersWindow trgSettings = new ParametersWindow(null);
				// Localized with the "para_" prefix built from the window's name.
				MainForm.UpdateUI(trgSettings);

				// Update Parameter window GUI from user selected dataset
				if(this._baseTransformer != null && this._baseTransformer.GetType() == typeof(TransintTransformer))
					trgSettings.SetSettingsToGui((TransintSettings) this._baseTransformer.TransformerSettings);
				else
					trgSettings.SetSettingsToGui(new TransintSettings());

				this.Cursor = Cursors.Default;
				trgSettings.ShowDialog(this);
				
				if (trgSettings.DialogResult == DialogResult.OK)
				{
					// Lets the closed dialog disappear from the screen before the transformer is
					// built.
					Application.DoEvents();
					
					// ... and modify selected dataset accordingly
					this._baseTransformer = new TransintTransformer(trgSettings.GetSettingsFromGui());
					return (true);
				}
			}
			return (false);
		}

		/// <summary>
		/// Returns the settings behind the current dataset selection, using the same index rules as
		/// GetSettingsFromGui, and null for the imported type. It runs on the UI thread because
		/// ComputeExtents calls it from the worker thread.
		/// </summary>
		private TransformerSettings GetBaseTransformerSettings()
		{
			if (cboTransType.InvokeRequired)
			{
				var cb = new GetTransformerSettingsCallback(GetBaseTransformerSettings);
				return ((TransformerSettings) cboTransType.Invoke(cb));
			}
			else
            {
                switch (cboTransType.Text)
                {
                    case "REFRAME":
                        return (_reframeSettings[cboTransDataset.SelectedIndex]);
                    case "TRANSINT":
                        return (cboTransDataset.SelectedIndex == cboTransDataset.Items.Count - 1 ? this._baseTransformer.TransformerSettings : _transintSettings[cboTransDataset.SelectedIndex]);
                    default:
                        return (null);
                }
            }
		}

		/// <summary>
		/// Picks the output path. The filter chosen in the dialog decides which grid-definition
		/// fields stay enabled, and CheckFormInputs and SetSettingsToGui read the same FilterIndex.
		/// </summary>
		private void btnOutput_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The dialog starts in the folder of the current path, or else in the saved
				// settings folder. The catch covers paths whose characters GetDirectoryName
				// rejects.
				if (txtOutput.Text != "" && Path.GetDirectoryName(txtOutput.Text) != null)
					saveDlg.InitialDirectory = Path.GetDirectoryName(txtOutput.Text);
				else
					saveDlg.InitialDirectory = dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirSettings;
			}
			catch(Exception) { }

			saveDlg.Title = LangResx.GetString("main_msgOutputFile", LangCulture);
			saveDlg.Filter = LangResx.GetString("main_msgOutputFileFilter", LangCulture);
			// Only the base name is passed, so the dialog applies the chosen filter's extension.
			try { saveDlg.FileName = Path.GetFileNameWithoutExtension(txtOutput.Text); }
			catch(Exception) { saveDlg.FileName = ""; }
			saveDlg.RestoreDirectory = true;
			saveDlg.OverwritePrompt = true;

			if (saveDlg.ShowDialog(this) == DialogResult.OK)
            {
				txtOutput.Text = saveDlg.FileName;
                // Name, description and interpolation function apply only to the first filter. The
                // other filters disable them and reset the function to index 0.
                txtName.Enabled = saveDlg.FilterIndex == 1;
                txtDescr.Enabled = saveDlg.FilterIndex == 1;

                cboIntFunc.Enabled = saveDlg.FilterIndex == 1;
				if(!cboIntFunc.Enabled)
				    cboIntFunc.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Double-clicking the path box opens the same save dialog as the button.
		/// </summary>
		private void txtOutput_DoubleClick(object sender, System.EventArgs e)
		{
			this.btnOutput_Click(sender, e);
		}

        /// <summary>
        /// The merge window replaces this form: this form is hidden while the merge window is shown
        /// modally, then closed without a DialogResult having been set.
        /// </summary>
        private void btnMerge_Click(object sender, System.EventArgs e)
        {
            Hide();
            MergeWindow mergeGridWindow = new MergeWindow();
            mergeGridWindow.ShowDialog();
            Close();
        }
        
		/// <summary>
		/// Asks for an easting file and then a northing file, reads both into a new grid set, and
		/// switches the form to the imported type with the grid's own extents and smallest cell
		/// size.
		/// </summary>
		private void btnImport_Click(object sender, System.EventArgs e)
		{
			string easting = null;
			string northing = null;

			// Ask for easting file name
			OpenFileDialog openFileDlg = new OpenFileDialog();
			openFileDlg.Title = LangResx.GetString("main_msgImportEast", LangCulture);
			openFileDlg.Filter = LangResx.GetString("main_msgImportFilter", LangCulture);
			openFileDlg.Multiselect = false;
			openFileDlg.RestoreDirectory = true;

			if (openFileDlg.ShowDialog(this) == DialogResult.OK)
			{
				easting = openFileDlg.FileName;

				// Ask for northing file name
				openFileDlg.Title = LangResx.GetString("main_msgImportNorth", LangCulture);
				openFileDlg.Filter = LangResx.GetString("main_msgImportFilter", LangCulture);
				// The second dialog opens in the folder of the easting file.
				openFileDlg.InitialDirectory = Path.GetDirectoryName(openFileDlg.FileName);
                if (openFileDlg.ShowDialog(this) == DialogResult.OK)
                {
                    northing = openFileDlg.FileName;

                    // The tag must be set before the type is selected, because
                    // cboTransType_SelectedIndexChanged reads both names from it.
                    btnImport.Tag = new[] {easting, northing};
                    
                    // The new set replaces any earlier import, even if reading fails below.
                    _importedGridSet = new InterpolationGridSet();
                    try
                    {
                        _importedGridSet.ReadFromAsciiFiles(easting, northing);
                        // The type's label is the button text without trailing dots, the same text
                        // btnOk_Click and ComputeExtents compare against.
                        cboTransType.Items.Add(btnImport.Text.TrimEnd('.'));
                        cboTransType.SelectedItem = btnImport.Text.TrimEnd('.');
                        // Selecting the manual-extents entry keeps the boxes editable, so the
                        // corners written below are not cleared.
                        cboPerimeter.SelectedItem = LangResx.GetString("main_cboPerimeter_reframe1", LangCulture);
                        
                        txtEmin.Text = _importedGridSet.LowerLeftCorner[0].ToString();
                        txtNmin.Text = _importedGridSet.LowerLeftCorner[1].ToString();
                        txtEmax.Text = _importedGridSet.UpperRightCorner[0].ToString();
                        txtNmax.Text = _importedGridSet.UpperRightCorner[1].ToString();
                        txtCellSize.Text = _importedGridSet.MinCellSize.ToString();

                        // Import resets the interpolation function to index 0.
                        cboIntFunc.SelectedIndex = 0;
                    }
                    catch (Exception ex)
                    {
                        // Each ". " in the error text becomes a line break, so every sentence
                        // shows on its own line.
                        MessageBox.Show(this, ex.Message.Replace(". ", "\n"), btnImport.Text.TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
			}
		}
        
		#endregion
    }
}
