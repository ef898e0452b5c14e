/*
 * Collects the LTOP adjustment parameters entered in a Windows Forms dialog and turns them into
 * one LtopSettings object. The constructor fills a table of named ellipsoids, builds the designer
 * controls, localizes a note, loads the theodolite and distomat instruments, and sets up each
 * SourceGrid's columns only when that grid still has no rows. The Load handler then refreshes the
 * support point count and the highlighting of used corrections. GetSettingsFromGui walks the tabs
 * in order (general, datum, functional model, stochastic model, quality and reliability, output),
 * reading text boxes, combo box indices, check boxes and grid rows, and builds one sub-settings
 * object per tab. Row 0 of every grid is a header, so every grid loop starts at row 1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using dortavel.geodesy.geosuite.transformer.ltop;
using dortavel.geodesy.fileeditor;
using static dortavel.geodesy.fileeditor.SpecialParsers.MeasuresFile;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
    public partial class ParametersWindow : Form
    {
        /// <summary>
        /// Only element 0 is read by GetSettingsFromGui, as the measures file; while the array is
        /// empty (or null) the settings get a null file.
        /// </summary>
        string[] _measuresFiles = new string[] { };
        List<EpochDefinition>[] _measuresEpochs = new List<EpochDefinition>[] { };
        List<TerrestrialStation>[] _measuresStations = new List<TerrestrialStation>[] { };
        List<GnssSession>[] _measuresSessions = new List<GnssSession>[] { };
        List<object[]> _measuresFictiveAzimuths = new List<object[]>();
        /// <summary>
        /// Maps an ellipsoid name to a two-value array in the same order as the fallback at the
        /// datum step of GetSettingsFromGui, where index 0 comes from txtEllipsoidA and index 1
        /// from txtEllipsoidE2.
        /// </summary>
        Dictionary<string, double[]> _ellipsoids = new Dictionary<string, double[]> { };

        // Points sizing grid
        ColumnHeader[] colHeadersPoints = new ColumnHeader[4];
        /// <summary>
        /// Each array holds one slot per grid column: column 0 is never read by GetSettingsFromGui,
        /// column 1 holds the point name and columns 2 and 3 hold boolean fixed flags.
        /// </summary>
        EditorBase[] cellEditorsPoints = new EditorBase[4];
        ViewBase[] cellViewsPoints = new ViewBase[4];

        // GNSS sessions grid
        ColumnHeader[] colHeadersGnss = new ColumnHeader[11];
        /// <summary>
        /// Eleven slots match columns 0 to 10; GetSettingsFromGui reads columns 1 to 10 of each
        /// session row, with column 8 going to the east component and column 7 to the north
        /// component.
        /// </summary>
        ViewBase[] cellViewsGnss = new ViewBase[11];

        // Distance groups grid
        ColumnHeader[] colHeadersGroupsDist = new ColumnHeader[8];
        /// <summary>
        /// Eight slots match columns 0 to 7; GetSettingsFromGui reads name, from point, to point,
        /// formula and three numeric values from columns 1 to 7.
        /// </summary>
        EditorBase[] cellEditorsGroupsDist = new EditorBase[8];
        ViewBase[] cellViewsGroupsDist = new ViewBase[8];

        // Direction groups grid
        ColumnHeader[] colHeadersGroupsDir = new ColumnHeader[4];
        /// <summary>
        /// Four slots match columns 0 to 3: name, formula and a numeric value read from columns 1
        /// to 3.
        /// </summary>
        EditorBase[] cellEditorsGroupsDir = new EditorBase[4];
        ViewBase[] cellViewsGroupsDir = new ViewBase[4];

        // Azimuth groups grid
        ColumnHeader[] colHeadersGroupsAzi = new ColumnHeader[4];
        /// <summary>
        /// Same four-column layout as the direction groups grid: name, formula and a numeric value.
        /// </summary>
        EditorBase[] cellEditorsGroupsAzi = new EditorBase[4];
        ViewBase[] cellViewsGroupsAzi = new ViewBase[4];

        // Additive correction grid
        ColumnHeader[] colHeadersCorrAdd = new ColumnHeader[3];
        /// <summary>
        /// Three slots: column 1 holds the correction name and column 2 an optional numeric value
        /// that decides whether the correction is fixed or unknown.
        /// </summary>
        EditorBase[] cellEditorsCorrAdd = new EditorBase[3];
        ViewBase[] cellViewsCorrAdd = new ViewBase[3];

        // Scale correction grid
        ColumnHeader[] colHeadersCorrScale = new ColumnHeader[3];
        EditorBase[] cellEditorsCorrScale = new EditorBase[3];
        ViewBase[] cellViewsCorrScale = new ViewBase[3];

        // Relative ellipses grid
        ColumnHeader[] colHeadersRelEll = new ColumnHeader[3];
        /// <summary>
        /// The four relative grids below share this three-column layout, where columns 1 and 2 are
        /// read as a pair of strings.
        /// </summary>
        EditorBase[] cellEditorsRelEll = new EditorBase[3];
        ViewBase[] cellViewsRelEll = new ViewBase[3];

        // Relative rectangles grid
        ColumnHeader[] colHeadersRelRect = new ColumnHeader[3];
        EditorBase[] cellEditorsRelRect = new EditorBase[3];
        ViewBase[] cellViewsRelRect = new ViewBase[3];

        // Height errors grid
        ColumnHeader[] colHeadersRelErrAlt = new ColumnHeader[3];
        EditorBase[] cellEditorsRelErrAlt = new EditorBase[3];
        ViewBase[] cellViewsRelErrAlt = new ViewBase[3];

        // Relative reliability factors
        ColumnHeader[] colHeadersRelReliabilityAlt = new ColumnHeader[3];
        EditorBase[] cellEditorsRelReliabilityAlt = new EditorBase[3];
        ViewBase[] cellViewsRelReliabilityAlt = new ViewBase[3];

        /// <summary>
        /// One stored value per grid declared above, in the same order, each starting at -1.
        /// </summary>
        int _previousScrollPoints = -1;
        int _previousScrollGnss = -1;
        int _previousScrollGroupsDist = -1;
        int _previousScrollGroupsDir = -1;
        int _previousScrollGroupsAzi = -1;
        int _previousScrollCorrAdd = -1;
        int _previousScrollCorrScale = -1;
        int _previousScrollRelEll = -1;
        int _previousScrollRelRect = -1;
        int _previousScrollRelErrAlt = -1;
        int _previousScrollRelReliabilityAlt = -1;

        int _prevAdjFreeModePla = -1;

        /// <summary>
        /// Runs the setup steps in order: ellipsoid table, designer controls, localized texts,
        /// label layout, instrument lists, then grid columns.
        /// </summary>
        public ParametersWindow(MainForm parent)
        {
            _parent = parent;

            // Five entries; adding a duplicate key here would throw ArgumentException from
            // Dictionary.Add.
            _ellipsoids.Add("BESSEL 1841", new double[] { 6377397.155, 0.006674372231 });
            _ellipsoids.Add("CLARKE 1880 IGN", new double[] { 6378249.2, 0.006803487646 });
            _ellipsoids.Add("GRS80", new double[] { 6378137.000, 0.006694380023 });
            _ellipsoids.Add("HAYFORD 1924", new double[] { 6378388.000, 0.006722670062 });
            _ellipsoids.Add("KRASSOWSKIJ 1940", new double[] { 6378245.000, 0.006693421608 });

            // InitializeComponent has to run first because every later step reads or changes
            // designer-created controls, and MainForm.UpdateUI receives the form only after they
            // exist.
            InitializeComponent();
            MainForm.UpdateUI(this);

            // Update notes with relevant localized 'tab' names
            lblFreeNote.Text = MainForm.LangResx.GetString("para_lblFreeNote", MainForm.LangCulture).Replace("{TAB}", tabDatum.Text);

            // Appearing text is truncated by the control, thus we need to resize it in 2 steps:
            lblStdDevAdvice.AutoSize = false;
            lblStdDevAdvice.AutoSize = true;
            // Right-aligns the resized label inside grpStdDevPla with an 8 pixel margin; for
            // example a 400 pixel wide group and a 150 pixel wide label give Left = 242.
            lblStdDevAdvice.Left = grpStdDevPla.Width - lblStdDevAdvice.Width - 8;

            // Initializes different grids of the window
            InitRefSysList();
            // Theodolites and distomats are loaded before the grids are initialised; only the
            // distomat names fill a combo box here.
            _theodolites = Instrument.GetInstruments("theodolite");
            _distomats = Instrument.GetInstruments("distomat");
            // Names are appended in array order, so as long as the combo started empty, its index
            // i points to _distomats[i].
            for (int i = 0; i < _distomats.Length; i++)
            {
                cboStdDevDistInstr.Items.Add(_distomats[i].Name);
            }
            // Each grid is set up only while it has no rows, so a grid that already has its header
            // row is not built a second time.
            if (gridPoints.RowsCount == 0) InitPointsGrid();
            if (gridGnss.RowsCount == 0) InitGnssGrid();
            if (gridGroupsDist.RowsCount == 0) InitGroupsDistGrid();
            if (gridGroupsDir.RowsCount == 0) InitGroupsDirGrid();
            if (gridGroupsAzi.RowsCount == 0) InitGroupsAziGrid();
            if (gridCorrAdd.RowsCount == 0) InitCorrAddGrid();
            if (gridCorrScale.RowsCount == 0) InitCorrScaleGrid();
            if (gridRelEll.RowsCount == 0) InitRelEllGrid();
            if (gridRelRect.RowsCount == 0) InitRelRectGrid();
            if (gridRelErrAlt.RowsCount == 0) InitRelErrAltGrid();
            if (gridRelReliabilityAlt.RowsCount == 0) InitRelReliabilityAltGrid();

            // The locked panel is docked to fill its container and is visible from the start.
            panLocked.Dock = DockStyle.Fill;
            panLocked.Visible = true;
        }
        private void ParametersWindow_Load(object sender, EventArgs e)
        {
            // Runs once when the form is first shown, after the constructor has filled the grids
            // these three refreshes rely on.
            UpdateSupportPointsCount();
            HighlightUsedAddConst();
            HighlightUsedScaleCorr();
        }

        /// <summary>
        /// Gets a settings object from the settings of the graphical user interface
        /// </summary>
        public LtopSettings GetSettingsFromGui()
        {
            // Each section reads one tab. Text that fails to parse becomes 0 because
            // double.TryParse writes 0 on failure and uses the current culture's number format.
            LtopSettings resul = new LtopSettings();

            // General tab
            //------------

            if (txtDataset.Enabled)
                resul.DatasetName = txtDataset.Text; // Name of the block in the measures file(s)
            else
                resul.DatasetName = null;

            resul.MeasuresFile = _measuresFiles == null || _measuresFiles.Length == 0 ? null : _measuresFiles[0];
            resul.MeasuresFileForFreeAdjustment = chkFreeAdjMesFile.Checked ? txtAdjFreeMes.Text : null;

            // Combo index 0 to 3 maps to the four survey types; no selection (-1) or any other
            // index falls through to SpecialApplication.
            switch (cboSurveyType.SelectedIndex)
            {
                // National survey
                case 0:
                    resul.SurveyApplication = LtopSettings.SurveyType.NationalSurvey;
                    break;

                // Cadastral survey
                case 1:
                    resul.SurveyApplication = LtopSettings.SurveyType.CadastralSurvey;
                    break;

                // Engineering survey
                case 2:
                    resul.SurveyApplication = LtopSettings.SurveyType.EngineeringSurvey;
                    break;

                // Special application
                case 3:
                default:
                    resul.SurveyApplication = LtopSettings.SurveyType.SpecialApplication;
                    break;
            }

            // Index 0 holds the planimetric adjustment type and index 1 the altimetric one. Both
            // switches map combo index 0 to 4 in the same order, and -1 gives None.
            LtopSettings.LtopAdjustment.AdjustmentType[] adjustmentTypes = new LtopSettings.LtopAdjustment.AdjustmentType[2];
            switch (cboAdjTypePla.SelectedIndex)
            {
                // Approximated horizontal orientation
                case 1:
                    adjustmentTypes[0] = LtopSettings.LtopAdjustment.AdjustmentType.ProvHzOrient;
                    break;

                // Free adjustment
                case 2:
                    adjustmentTypes[0] = LtopSettings.LtopAdjustment.AdjustmentType.Free;
                    break;

                // Fixed points as if measured
                case 3:
                    adjustmentTypes[0] = LtopSettings.LtopAdjustment.AdjustmentType.FixedPointsAsObs;
                    break;

                // Constrained adjustment
                case 4:
                    adjustmentTypes[0] = LtopSettings.LtopAdjustment.AdjustmentType.Constrained;
                    break;

                // No adjustment
                case 0:
                default:
                    adjustmentTypes[0] = LtopSettings.LtopAdjustment.AdjustmentType.None;
                    break;
            }

            switch (cboAdjTypeAlt.SelectedIndex)
            {
                // Approximated horizontal orientation
                case 1:
                    adjustmentTypes[1] = LtopSettings.LtopAdjustment.AdjustmentType.ProvHzOrient;
                    break;

                // Free adjustment
                case 2:
                    adjustmentTypes[1] = LtopSettings.LtopAdjustment.AdjustmentType.Free;
                    break;

                // Fixed points as if measured
                case 3:
                    adjustmentTypes[1] = LtopSettings.LtopAdjustment.AdjustmentType.FixedPointsAsObs;
                    break;

                // Constrained adjustment
                case 4:
                    adjustmentTypes[1] = LtopSettings.LtopAdjustment.AdjustmentType.Constrained;
                    break;

                // No adjustment
                case 0:
                default:
                    adjustmentTypes[1] = LtopSettings.LtopAdjustment.AdjustmentType.None;
                    break;
            }

            bool doConditional = chkPreanaPla.Checked;

            double[] robustParameters = new double[2];
            // A value is parsed only when its robust option is checked; otherwise the entry stays
            // 0.
            if (chkRobustPla.Checked)
                double.TryParse(txtRobustPla.Text, out robustParameters[0]);
            if (chkRobustAlt.Checked)
                double.TryParse(txtRobustAlt.Text, out robustParameters[1]);

            int[] maxIterations = new int[] { Convert.ToInt32(numIterPla.Value), Convert.ToInt32(numIterAlt.Value) };
            double[] breakOff = new double[] { 20, 20 };
            // Both values are always overwritten by TryParse, so the result comes from the text
            // boxes only.
            double.TryParse(txtBreakOffPla.Text, out breakOff[0]);
            double.TryParse(txtBreakOffAlt.Text, out breakOff[1]);

            string[] freeFixedPoints = null;
            string freeAziPt = null;
            string freeAziType = null;
            // Stays NaN only when the fictive azimuth mode is not selected; once that mode is
            // selected, TryParse writes a number, 0 if the text is not valid.
            double freeAziValue = double.NaN;

            bool freeAdjustUsingFreeMes = chkFreeAdjMesFile.Checked;
            bool generateFreeMesFile = chkAdjFreeMesGen.Enabled && chkAdjFreeMesGen.Checked;
            LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode freeAdjustModePla = LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.Manual;
            // Mode stays Manual unless combo index 0 or 1 is selected, and no selection (-1) also
            // keeps Manual.
            switch (cboAdjFreeModePla.SelectedIndex)
            {
                case 0:
                    freeAdjustModePla = LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi;
                    break;

                case 1:
                    freeAdjustModePla = LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtsAndScale;
                    break;
            }
            // Compares the combo index directly with the enum values, which assumes their integer
            // values match the indices 0 and 1 used in the switch just above.
            if (cboAdjFreeModePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi || cboAdjFreeModePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtsAndScale)
            {
                // The planimetric and altimetric fixed point names are taken together as a pair,
                // and the azimuth point is read for both free modes.
                freeFixedPoints = new string[] { cboFreeFixedPtPla.Text, cboFreeFixedPtAlt.Text };
                freeAziPt = cboFreeAziPt.Text;
                if (cboAdjFreeModePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi)
                {
                    // Any other azimuth type index leaves freeAziType null.
                    if (cboFreeAziType.SelectedIndex == 0)
                        freeAziType = "AP";
                    else if (cboFreeAziType.SelectedIndex == 1)
                        freeAziType = "AZ";
                    double.TryParse(txtFreeAziValue.Text, out freeAziValue);
                }
            }

            LtopSettings.LtopAdjustment.FreeAdjustDef.AltimetricDefinitionMode freeAdjustModeAlt = LtopSettings.LtopAdjustment.FreeAdjustDef.AltimetricDefinitionMode.Manual;
            // The altimetric free definition follows the planimetric one: only the fixed point
            // plus fictive azimuth mode gives FixedPt, and every other mode gives Manual.
            if (cboAdjFreeModePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi)
                freeAdjustModeAlt = LtopSettings.LtopAdjustment.FreeAdjustDef.AltimetricDefinitionMode.FixedPt;

            resul.AdjustmentConfiguration = new LtopSettings.LtopAdjustment(
                    adjustmentTypes,
                    new LtopSettings.LtopAdjustment.FreeAdjustDef(freeAdjustUsingFreeMes, generateFreeMesFile,
                                                                  freeAdjustModePla, freeAdjustModeAlt,
                                                                  freeFixedPoints, freeAziPt, freeAziType, freeAziValue),
                    doConditional,
                    robustParameters,
                    maxIterations,
                    breakOff);

            // Datum tab
            //----------

            // Coordinate file
            string coordinateFile = cboCoordinateFile.Text;

            // Ellipsoid
            string projection = null;
            // Any entry other than the localized "other" reference system gives a projection name;
            // choosing "other" leaves projection null and switches to the manual ellipsoid values.
            if (cboRefSys.Text.CompareTo(MainForm.LangResx.GetString("para_cboRefSysOther", MainForm.LangCulture)) != 0)
            {
                // Keeps the text before the first ':' and replaces "(MN" with "(LV", so "X (MN1):
                // y" becomes "X (LV1)". The entry must contain ':', otherwise IndexOf returns -1
                // and Substring throws ArgumentOutOfRangeException.
                projection = cboRefSys.Text.Substring(0, cboRefSys.Text.IndexOf(":")).Replace("(MN", "(LV");
            }
            // These values are kept only when a projection was chosen, and they equal the "BESSEL
            // 1841" entry of _ellipsoids. With "other" selected, both are replaced by the parsed
            // text box values.
            double[] ellips = new double[] { 6377397.155, 0.006674372231 };
            if (projection == null)
            {
                double.TryParse(txtEllipsoidA.Text, out ellips[0]);
                double.TryParse(txtEllipsoidE2.Text, out ellips[1]);
            }

            // Fundamental point
            string fundName = txtFundPtName.Text;
            // With radFundPtCog checked, the coordinates come from the text boxes' Tag objects and
            // not from their displayed text, and the flag tells the datum that they are already
            // projected.
            bool isFundPtAlreadyProjected = radFundPtCog.Checked;
            double[] fundCoord = new double[3];
            if (radFundPtCog.Checked)
            {
                // E and N are read only when both tags are set, while H is read on its own. A
                // missing tag leaves that coordinate at 0.
                if (txtFundPtE.Tag != null && txtFundPtN.Tag != null)
                {
                    double.TryParse(txtFundPtE.Tag.ToString(), out fundCoord[0]);
                    double.TryParse(txtFundPtN.Tag.ToString(), out fundCoord[1]);
                }
                if (txtFundPtH.Tag != null)
                {
                    double.TryParse(txtFundPtH.Tag.ToString(), out fundCoord[2]);
                }
            }
            else
            {
                double.TryParse(txtFundPtE.Text, out fundCoord[0]);
                double.TryParse(txtFundPtN.Text, out fundCoord[1]);
                double.TryParse(txtFundPtH.Text, out fundCoord[2]);
            }

            // Datum definition
            System.Collections.Generic.List<string>[] datumPlanFixed = new System.Collections.Generic.List<string>[] { new System.Collections.Generic.List<string>(),
                                                new System.Collections.Generic.List<string>() };
            System.Collections.Generic.List<string>[] datumPlanFree = new System.Collections.Generic.List<string>[] { new System.Collections.Generic.List<string>(),
                                                new System.Collections.Generic.List<string>() };
            // Column 2 decides the index 0 lists and column 3 the index 1 lists, so each point
            // name goes into exactly one of fixed or free per index. Both cells must hold a boxed
            // bool, because the cast throws on null.
            for (int r = 1; r < gridPoints.RowsCount; r++)
            {
                if ((bool)gridPoints[r, 2].Value)
                    datumPlanFixed[0].Add(gridPoints[r, 1].Value.ToString());
                else
                    datumPlanFree[0].Add(gridPoints[r, 1].Value.ToString());
                if ((bool)gridPoints[r, 3].Value)
                    datumPlanFixed[1].Add(gridPoints[r, 1].Value.ToString());
                else
                    datumPlanFree[1].Add(gridPoints[r, 1].Value.ToString());
            }

            resul.Datum = new LtopSettings.LtopDatum(coordinateFile, projection, ellips,
                                                     fundName, isFundPtAlreadyProjected, fundCoord,
                                                     new string[][] { datumPlanFixed[0].ToArray(), datumPlanFixed[1].ToArray() },
                                                     new string[][] { datumPlanFree[0].ToArray(), datumPlanFree[1].ToArray() });

            // Functional model tab
            //---------------------

            bool aziRed = chkAziRed.Checked;
            bool vertDevGeoid = chkVertDevGeoid.Checked;

            LtopSettings.LtopFunctional.DistRedMode distReductions = LtopSettings.LtopFunctional.DistRedMode.VerticalAngles;
            // VerticalAngles is used unless the selected index equals the integer value of
            // HeightsOnly.
            if (cboDistRed.SelectedIndex == (int)LtopSettings.LtopFunctional.DistRedMode.HeightsOnly)
                distReductions = LtopSettings.LtopFunctional.DistRedMode.HeightsOnly;

            // One entry per data row, without the header. A grid holding only its header gives an
            // empty array.
            LtopSettings.LtopFunctional.GnssSessionParameters[] gnssSessions = new LtopSettings.LtopFunctional.GnssSessionParameters[gridGnss.RowsCount - 1];
            for (int r = 1; r < gridGnss.RowsCount; r++)
            {
                // Empty cells become empty strings, so every session parameter is a non-null
                // string.
                string vectorLabel = gridGnss[r, 1].Value == null ? "" : gridGnss[r, 1].Value.ToString();
                string baseLongitude = gridGnss[r, 2].Value == null ? "" : gridGnss[r, 2].Value.ToString();
                string baseLatitute = gridGnss[r, 3].Value == null ? "" : gridGnss[r, 3].Value.ToString();
                string baseHeight = gridGnss[r, 6].Value == null ? "" : gridGnss[r, 6].Value.ToString();
                string vectorEast = gridGnss[r, 8].Value == null ? "" : gridGnss[r, 8].Value.ToString();
                string vectorNorth = gridGnss[r, 7].Value == null ? "" : gridGnss[r, 7].Value.ToString();
                string baseCoordSystem = gridGnss[r, 4].Value == null ? "" : gridGnss[r, 4].Value.ToString();
                string heightSystem = gridGnss[r, 5].Value == null ? "" : gridGnss[r, 5].Value.ToString();
                string stdDevEast = gridGnss[r, 9].Value == null ? "" : gridGnss[r, 9].Value.ToString();
                string stdDevNorth = gridGnss[r, 10].Value == null ? "" : gridGnss[r, 10].Value.ToString();
                gnssSessions[r - 1] = new LtopSettings.LtopFunctional.GnssSessionParameters(vectorLabel, baseLongitude, baseLatitute, baseHeight, vectorEast, vectorNorth,
                                                                                            baseCoordSystem, heightSystem, stdDevEast, stdDevNorth);
            }
            resul.FunctionalModel = new LtopSettings.LtopFunctional(aziRed, vertDevGeoid, distReductions, gnssSessions);

            // Stochastic model tab
            //---------------------

            double stdDevAngDir = 0;
            // Each standard deviation starts at 0 and stays 0 when its text does not parse.
            double.TryParse(txtStdDevDir.Text, out stdDevAngDir);
            double stdDevAngHz = 0;
            double.TryParse(txtStdDevAzi.Text, out stdDevAngHz);
            double aprioriCentering = 0;
            double.TryParse(txtStdDevCenter.Text, out aprioriCentering);
            double[] stdDevDist = new double[3];
            double.TryParse(txtStdDevDistA.Text, out stdDevDist[0]);
            double.TryParse(txtStdDevDistB.Text, out stdDevDist[1]);
            double.TryParse(txtStdDevDistC.Text, out stdDevDist[2]);
            string stdDevDistInstrName = cboStdDevDistInstr.Text;
            // Index 0 of the GNSS and coordinate arrays comes from the planimetric text boxes
            // here, and index 1 is filled further down from the altimetric boxes.
            double[] stdDevGnss = new double[2]; double.TryParse(txtStdDevGnssPla.Text, out stdDevGnss[0]);
            double[] stdDevCoord = new double[2]; double.TryParse(txtStdDevCoordPla.Text, out stdDevCoord[0]);
            double stdDevVertAngle = 0;
            double.TryParse(txtStdDevVert.Text, out stdDevVertAngle);
            double stdDevHeightDiffFromVertAngle = 0;
            double.TryParse(txtStdDevVertDistAcc.Text, out stdDevHeightDiffFromVertAngle);
            double stdDevHeightDiffFromVertAngleUnreliable = 0;
            double.TryParse(txtStdDevVertDistInacc.Text, out stdDevHeightDiffFromVertAngleUnreliable);
            double stdDevHeightDiffFromHeights = 0;
            double.TryParse(txtStdDevHiHsAcc.Text, out stdDevHeightDiffFromHeights);
            double stdDevHeightDiffFromHeightsUnreliable = 0;
            double.TryParse(txtStdDevHiHsInacc.Text, out stdDevHeightDiffFromHeightsUnreliable);
            double stdDevGroupLevelling = 0;
            double.TryParse(txtStdDevGroupLevelling.Text, out stdDevGroupLevelling);
            double.TryParse(txtStdDevGnssAlt.Text, out stdDevGnss[1]);
            double.TryParse(txtStdDevCoordAlt.Text, out stdDevCoord[1]);

            LtopSettings.LtopStochastic.ReciprocalHeightDiffMode reciprocalHandling = LtopSettings.LtopStochastic.ReciprocalHeightDiffMode.Individual;
            // Indices 1 and 2 select Unilateral and Averaged. Index 0 or no selection keeps
            // Individual.
            switch (cboReciprocalHandling.SelectedIndex)
            {
                case 1:
                    reciprocalHandling = LtopSettings.LtopStochastic.ReciprocalHeightDiffMode.Unilateral;
                    break;

                case 2:
                    reciprocalHandling = LtopSettings.LtopStochastic.ReciprocalHeightDiffMode.Averaged;
                    break;
            }
            double reciprocalFactor = 0;
            double.TryParse(txtReciprocalFactor.Text, out reciprocalFactor);

            double meteoCoeff = 0;
            double.TryParse(txtRefracCoeff.Text, out meteoCoeff);
            double meteoStdDev = 0;
            double.TryParse(txtRefracStdDev.Text, out meteoStdDev);

            // Groups directions
            List<LtopSettings.LtopStochastic.DirectionGroupsParameters> gpOri = new List<LtopSettings.LtopStochastic.DirectionGroupsParameters>();
            // A row is taken only when its name cell is set, so empty trailing rows are skipped. A
            // missing formula becomes "" and a missing value becomes 0. The value cell must hold a
            // boxed double for the cast to work.
            for (int r = 1; r < gridGroupsDir.RowsCount; r++)
            {
                if (gridGroupsDir[r, 1].Value != null)
                {
                    string name = gridGroupsDir[r, 1].Value.ToString();
                    string formula = "";
                    if (gridGroupsDir[r, 2].Value != null)
                    {
                        formula = gridGroupsDir[r, 2].Value.ToString();
                    }
                    double dir = 0;
                    if (gridGroupsDir[r, 3].Value != null)
                    {
                        dir = (double)gridGroupsDir[r, 3].Value;
                    }
                    gpOri.Add(new LtopSettings.LtopStochastic.DirectionGroupsParameters(name, formula, dir));
                }
            }

            // Groups azimuths
            List<LtopSettings.LtopStochastic.AzimuthsGroupsParameters> gpOrt = new List<LtopSettings.LtopStochastic.AzimuthsGroupsParameters>();
            // Same rules as the direction groups: rows without a name are skipped, a missing
            // formula becomes "" and a missing value becomes 0.
            for (int r = 1; r < gridGroupsAzi.RowsCount; r++)
            {
                if (gridGroupsAzi[r, 1].Value != null)
                {
                    string name = gridGroupsAzi[r, 1].Value.ToString();
                    string formula = "";
                    if (gridGroupsAzi[r, 2].Value != null)
                    {
                        formula = gridGroupsAzi[r, 2].Value.ToString();
                    }
                    double ort = 0;
                    if (gridGroupsAzi[r, 3].Value != null)
                    {
                        ort = (double)gridGroupsAzi[r, 3].Value;
                    }
                    gpOrt.Add(new LtopSettings.LtopStochastic.AzimuthsGroupsParameters(name, formula, ort));
                }
            }

            // Groups distances
            List<LtopSettings.LtopStochastic.DistancesGroupsParameters> gpDist = new List<LtopSettings.LtopStochastic.DistancesGroupsParameters>();
            // Rows without a name are skipped. Missing point names and formula become "" and the
            // three numeric cells default to 0. Each numeric cell must hold a boxed double.
            for (int r = 1; r < gridGroupsDist.RowsCount; r++)
            {
                if (gridGroupsDist[r, 1].Value != null)
                {
                    string name = gridGroupsDist[r, 1].Value.ToString();
                    string pointFrom = "";
                    if (gridGroupsDist[r, 2].Value != null)
                    {
                        pointFrom = gridGroupsDist[r, 2].Value.ToString();
                    }
                    string pointTo = "";
                    if (gridGroupsDist[r, 3].Value != null)
                    {
                        pointTo = gridGroupsDist[r, 3].Value.ToString();
                    }
                    string distFormula = "";
                    if (gridGroupsDist[r, 4].Value != null)
                    {
                        distFormula = gridGroupsDist[r, 4].Value.ToString();
                    }
                    double addDist = 0;
                    double appDistA = 0;
                    double appDistB = 0;
                    if (gridGroupsDist[r, 5].Value != null)
                    {
                        addDist = (double)gridGroupsDist[r, 5].Value;
                    }
                    if (gridGroupsDist[r, 6].Value != null)
                    {
                        appDistA = (double)gridGroupsDist[r, 6].Value;
                    }
                    if (gridGroupsDist[r, 7].Value != null)
                    {
                        appDistB = (double)gridGroupsDist[r, 7].Value;
                    }
                    gpDist.Add(new LtopSettings.LtopStochastic.DistancesGroupsParameters(name, pointFrom, pointTo, distFormula, addDist, appDistA, appDistB));
                }
            }

            // A named row with a value becomes a FixedValue correction. A named row without a
            // value becomes Unknown with NaN, to be solved for. Rows without a name are left out.
            List<LtopSettings.LtopStochastic.ConstantOrScale> corrAdd = new List<LtopSettings.LtopStochastic.ConstantOrScale>();
            for (int r = 1; r < gridCorrAdd.RowsCount; r++)
            {
                if (gridCorrAdd[r, 1].Value != null)
                {
                    if (gridCorrAdd[r, 2].Value != null)
                        corrAdd.Add(new LtopSettings.LtopStochastic.ConstantOrScale((string)gridCorrAdd[r, 1].Value, LtopSettings.LtopStochastic.CorrOrConstValueType.FixedValue, (double)gridCorrAdd[r, 2].Value));
                    else
                        corrAdd.Add(new LtopSettings.LtopStochastic.ConstantOrScale((string)gridCorrAdd[r, 1].Value, LtopSettings.LtopStochastic.CorrOrConstValueType.Unknown, double.NaN));
                }
            }

            // Same rule as the additive corrections: a value fixes the scale correction, and no
            // value marks it Unknown with NaN.
            List<LtopSettings.LtopStochastic.ConstantOrScale> corrScale = new List<LtopSettings.LtopStochastic.ConstantOrScale>();
            for (int r = 1; r < gridCorrScale.RowsCount; r++)
            {
                if (gridCorrScale[r, 1].Value != null)
                {
                    if (gridCorrScale[r, 2].Value != null)
                        corrScale.Add(new LtopSettings.LtopStochastic.ConstantOrScale((string)gridCorrScale[r, 1].Value, LtopSettings.LtopStochastic.CorrOrConstValueType.FixedValue, (double)gridCorrScale[r, 2].Value));
                    else
                        corrScale.Add(new LtopSettings.LtopStochastic.ConstantOrScale((string)gridCorrScale[r, 1].Value, LtopSettings.LtopStochastic.CorrOrConstValueType.Unknown, double.NaN));
                }
            }

            resul.StochasticModel = new LtopSettings.LtopStochastic(stdDevAngDir, stdDevAngHz, aprioriCentering, stdDevDist, stdDevDistInstrName, stdDevGnss, stdDevCoord,
                                                                    stdDevVertAngle, stdDevHeightDiffFromVertAngle, stdDevHeightDiffFromVertAngleUnreliable,
                                                                    stdDevHeightDiffFromHeights, stdDevHeightDiffFromHeightsUnreliable, stdDevGroupLevelling,
                                                                    reciprocalHandling, reciprocalFactor, meteoCoeff, meteoStdDev,
                                                                    gpOri.ToArray(), gpOrt.ToArray(), gpDist.ToArray(), corrAdd.ToArray(), corrScale.ToArray());

            // Quality and reliability tab
            //----------------------------
            int confidence = 0;
            // Index 1 gives 95; index 0, no selection or any other index gives 39.
            switch (cboRelConfidence.SelectedIndex)
            {
                case 1:
                    confidence = 95;
                    break;

                case 0:
                default:
                    confidence = 39;
                    break;
            }

            bool relAv93 = chkRelAv93.Checked;
            int relTol = 0;
            int relCat = 0;

            // The tolerance is the one-based combo index, so the first entry gives 1, and no
            // selection leaves 0.
            if (cboRelTol.SelectedIndex > -1)
                relTol = cboRelTol.SelectedIndex + 1;

            // The five category entries map to 1, 2, 3, 6 and 7. No selection or any other index
            // leaves 0.
            switch (cboRelCat.SelectedIndex)
            {
                case 0:
                    relCat = 1;
                    break;
                case 1:
                    relCat = 2;
                    break;
                case 2:
                    relCat = 3;
                    break;
                case 3:
                    relCat = 6;
                    break;
                case 4:
                    relCat = 7;
                    break;
            }

            LtopSettings.LtopQualityReliability.ExternalReliabilityCalcMode relCalc = LtopSettings.LtopQualityReliability.ExternalReliabilityCalcMode.None;
            // Index 0 gives None and index 1 BiggestNa; index 2, no selection or any other index
            // gives Rectangle.
            switch (cboRelCalcMethod.SelectedIndex)
            {
                case 0:
                    relCalc = LtopSettings.LtopQualityReliability.ExternalReliabilityCalcMode.None;
                    break;

                case 1:
                    relCalc = LtopSettings.LtopQualityReliability.ExternalReliabilityCalcMode.BiggestNa;
                    break;

                case 2:
                default:
                    relCalc = LtopSettings.LtopQualityReliability.ExternalReliabilityCalcMode.Rectangle;
                    break;
            }
            double[] wi = new double[2];
            double.TryParse(txtRelWiPla.Text, out wi[0]);
            double.TryParse(txtRelWiAlt.Text, out wi[1]);
            double chi2 = 0;
            double.TryParse(txtRelChi2Alt.Text, out chi2);
            double[] relErr2nd = new double[2];
            double.TryParse(txtRelErr2ndPla.Text, out relErr2nd[0]);
            double.TryParse(txtRelErr2ndAlt.Text, out relErr2nd[1]);

            // Every row except the header is taken, with no skipping of empty rows, so an empty
            // cell gives a null string in the pair.
            string[][] ellipses = new string[gridRelEll.RowsCount - 1][];
            for (int r = 1; r < gridRelEll.RowsCount; r++)
            {
                ellipses[r - 1] = new string[] { (string)gridRelEll[r, 1].Value, (string)gridRelEll[r, 2].Value };
            }
            // Same pairing as the ellipse grid: columns 1 and 2 of each data row, nulls included.
            string[][] rectangles = new string[gridRelRect.RowsCount - 1][];
            for (int r = 1; r < gridRelRect.RowsCount; r++)
            {
                rectangles[r - 1] = new string[] { (string)gridRelRect[r, 1].Value, (string)gridRelRect[r, 2].Value };
            }
            // Same pairing as the ellipse grid, taken from the height errors grid.
            string[][] heightErrors = new string[gridRelErrAlt.RowsCount - 1][];
            for (int r = 1; r < gridRelErrAlt.RowsCount; r++)
            {
                heightErrors[r - 1] = new string[] { (string)gridRelErrAlt[r, 1].Value, (string)gridRelErrAlt[r, 2].Value };
            }
            // Same pairing as the ellipse grid, taken from the reliability factors grid.
            string[][] reliability = new string[gridRelReliabilityAlt.RowsCount - 1][];
            for (int r = 1; r < gridRelReliabilityAlt.RowsCount; r++)
            {
                reliability[r - 1] = new string[] { (string)gridRelReliabilityAlt[r, 1].Value, (string)gridRelReliabilityAlt[r, 2].Value };
            }

            resul.QualityReliability = new LtopSettings.LtopQualityReliability(confidence, relCalc, wi, chi2, relErr2nd, relAv93, relTol, relCat, ellipses, rectangles, heightErrors, reliability);

            // Output tab
            //-----------
            string lang = "";
            // Indices 0 to 2 give "de", "fr" and "it"; index 3, no selection or any other index
            // gives "en".
            switch (cboOutLang.SelectedIndex)
            {
                case 0:
                    lang = "de";
                    break;

                case 1:
                    lang = "fr";
                    break;

                case 2:
                    lang = "it";
                    break;

                case 3:
                default:
                    lang = "en";
                    break;
            }

            string[] titles = new string[] { txtOutTitle1.Text, txtOutTitle2.Text };
            bool normalMatrix = chkOutNormalMat.Checked;
            bool varCovarMatrix = chkOutVarCovarMat.Checked;
            bool coeffMatrix = chkOutCoeffMat.Checked;
            bool ISUnits = chkOutISUnits.Checked;
            bool oldPrn = chkOutOldPrn.Checked;
            // The numeric control's decimal Value is cast to int, so any fractional part is cut
            // off.
            int oldPrnLpp = (int)numOutOldPrnLpp.Value;
            resul.OutputSettings = new LtopSettings.LtopOutput(lang, titles, normalMatrix, varCovarMatrix, coeffMatrix,
                                                               ISUnits, oldPrn, oldPrnLpp);

            // Every section of the settings has been assigned by this point, and each call builds
            // a new object from the current state of the controls.
            return resul;
        }
    }
}
