/*
 * A WinForms dialog for editing transformer parameters: tabs of combo boxes, text fields and
 * SourceGrid-based grids for points, adjustment, interpolation, level-pole and instrument
 * settings, and measurement selection. Both public constructors funnel into the private one. It
 * sets the debug flag, builds the designer controls, and, when a parent form is given, registers
 * itself with that parent. It then wires each grid's context-menu adapter to this window's
 * callbacks, hands each grid its adapter, and hooks shared wheel and key handlers onto the file
 * and selection combo boxes. GetEventHandlerName supplies ComboBox event-key field names for
 * reflection, and GetSettingsFromGui forwards to an overload with false.
 */
using System.Windows.Forms;


namespace dortavel.geodesy.geosuite.transformer.lnaus {
    public partial class ParametersWindow : Form, ParamWinAbstract {

        /// <summary>
        /// Null when the form is built through the parameterless designer constructor; the UI
        /// property returns it unchanged, so callers must expect null in that case.
        /// </summary>
        MainForm _parent;
        /// <summary>
        /// Read-only through AdjustmentSettings; neither constructor assigns it, so it keeps its
        /// default until set somewhere else.
        /// </summary>
        LnausSettings.LnausAdjustment.AdjSettings _adjustmentSettings;

        public MainForm UI { get { return _parent; } }

        public LnausSettings.LnausAdjustment.AdjSettings AdjustmentSettings {
            get { return _adjustmentSettings; }
        }

        //constructor for Forms designer
        public ParametersWindow() : this(null, LnausTransformer.Debugging) {
        }

        /// <summary>
        /// Starts as an empty array rather than null, so length checks and loops see zero entries
        /// before any measurement file has been recorded.
        /// </summary>
        string[] _measuresFiles = new string[] { };

        //Constant width of the 1st column "point..." in Grids
        const int width1stColumn = 40;
        /// <summary>
        /// Width bounds for check-box cells, in the pixel units SourceGrid uses for column widths:
        /// the standard width of 100 lies between the minimum of 70 and the maximum of 120.
        /// </summary>
        const int minimalWidthCheckBoxCell = 70;
        const int maximalWidthCheckBoxCell = 120;
        const int stdWidthCheckBoxCell = 100;
        //variables and constants used to init Grids gridPoints, gridAdjSettings, gridCalibrLevelPoles, 
        //gridCorrInst and gridMeasSel
        const bool cellIsEditable = false;
        const bool editorIsEnabled = false;

        private System.ComponentModel.IContainer components;
        private TextBox txtDataset;
        private Label lblDataset;
        private Panel panBottom;
        private Button btnImport;
        private Button btnReset;
        private Button btnCancel;
        private Button btnOk;
        private ComboBox cboSurveyType;
        private Label lblSurveyType;
        /// <summary>
        /// Controls declared internal rather than private (tabParameters, tabAdjust,
        /// cboTopologyFile, the selection file combos and the Grid fields) can be reached by other
        /// classes in the same assembly.
        /// </summary>
        internal TabControl tabParameters;
        internal TabPage tabAdjust;
        private TabPage tabConfig;
        private TabPage tabPoints;
        internal ComboBox cboTopologyFile;
        private Button btnPointsFind;
        private Button btnTopologyFile;
        private Button btnPointsEdit;
        internal Grid gridPoints;
        private Label lblPointsCount;
        private TabPage tabStochastic;
        private GroupBox grpAdjType;
        private ComboBox cboAdjTypeOut;
        private Label lblAdjTypeOut;
        private ComboBox cboAdjTypeInt;
        private Label lblAdjTypeInt;
        private GroupBox grpInterpolFile;
        private Label lblInterpolFile;
        private ComboBox cboInterpolFile;
        private Button btnInterpolFile;
        private GroupBox grpCorrFile;
        /// <summary>
        /// The underscore-suffixed buttons and combos here are fields separate from cboMeasSelFile,
        /// cboCorrFileInstr, cboCalibrFileLevelPoles and their buttons declared further down. Only
        /// the non-suffixed combos get the wheel and key handlers in the constructor, so keep the
        /// two sets apart when wiring code.
        /// </summary>
        private Button btnMeasSelFile_;
        private ComboBox cboMeasSelFile_;
        private Label lblCalibrFileLevelPole;
        private Button btnCorrFileInstr_;
        private ComboBox cboCorrFileInstr_;
        private Label lblCorrFileInstr;
        private ComboBox cboAdjTypeSink;
        private Label lblAdjTypeCorrInstr;
        private Label lblAdjTypeCorrLevelPole;
        private ComboBox cboAdjTypeSel;
        private ComboBox cboAdjTypeCorrLevelPole;
        private ComboBox cboAdjTypeCorrInstr;
        private Label lblAdjTypeSel;
        private Label lblAdjTypeSink;
        private Button btnCalibrFileLevelPoles_;
        private ComboBox cboCalibrFileLevelPoles_;
        private Label lblMeasSelFile;
        private CheckBox chkAdjTypeSelCalibrFile;
        private CheckBox chkInclTempPts;
        private Button btnPointsReload;
        private GroupBox grpTopologyFile;
        private GroupBox grpStdDevLeveling;
        private TextBox txtStdDevLeveling;
        private Label lblStdDevLeveling;
        private Label lblStdDevLtop;
        private TextBox txtStdDevLtop;
        private GroupBox grpSinkingRates;
        private TextBox txtSinkingPerSolidPos;
        private Label lblSinkingPerSolidPos;
        private Label lblSinkingPerAsphaltPos;
        private TextBox txtSinkingPerAsphaltPos;
        private TabControl tabParamConfig;
        private TabPage tabApp;
        private TabPage tabCorrLeveling;
        private GroupBox grpApplication;
        private NumericUpDown numRoundingAlt;
        private Label lblLimitPoint;
        private TextBox txtLimitPoint;
        private Label lblRoundingAlt;
        private TabControl tabParamCorr;
        private TabPage tabCorrInstr;
        private TabPage tabCalibrLevelPoles;
        private TabPage tabMeasSel;
        private Label lblFreeNoteMeasSel;
        private Label lblFreeNoteLevelPole;
        private Label lblFreeNoteCorrInstr;
        private GroupBox grpInstrFile;
        internal ComboBox cboCorrFileInstr;
        private Button btnCorrFileInstr;
        private Button btnCorrFileInstrReload;
        private GroupBox grpCorrInstr;
        internal Grid gridCorrInstr;
        private ComboBox cboInstr;
        private CheckBox chkInstrSel;
        private GroupBox grpPoints;
        private Button btnCorrInstrDel;
        private Button btnCorrInstrAdd;
        private Button btnCorrInstrEdit;
        private GroupBox grpLevelPoleFile;
        internal ComboBox cboCalibrFileLevelPoles;
        private Button btnCalibrFileLevelPoles;
        private Button btnLevelPolesReload;
        private GroupBox grpMeasSelFile;
        internal ComboBox cboMeasSelFile;
        private Button btnMeasSelFile;
        private Button btnMeasuresReload;
        private TabPage tabOutput;
        private GroupBox grpPlots;
        private Label lblLineStyle;
        private Label lblColor;
        private ComboBox cboLevelingUncorrLineStyle;
        private ComboBox cboLevelingCorrLineStyle;
        private ComboBox cboTopoLineStyle;
        private ComboBox cboTempLineStyle;
        private ComboBox cboInstrLineStyle;
        private ComboBox cboLevelingUncorrColor;
        private ComboBox cboLevelingCorrColor;
        private Label lblLevelingUncorrected;
        private Label lblLevelingCorrected;
        private CheckBox chkPlotLevelingCorr;
        private ComboBox cboTopoColor;
        private Label lblTopo;
        private ComboBox cboTempColor;
        private CheckBox chkPlotInstrCorr;
        private ComboBox cboInstrColor;
        private Label lblTemperature;
        private Label lblInstr;
        private GroupBox grpReports;
        private CheckBox chkOutLog;
        private CheckBox chkOutOldPro;
        private ComboBox cboLayoutPrint;
        private CheckBox chkOutOldFas;
        private ComboBox cboLanguage;
        private Label lblLayoutPrint;
        private Label lblLanguage;
        private TabControl tabParamApp;
        private TabPage tabGeneral;
        private TabPage tabAdjOutput;
        private TabPage tabAdjInterpol;
        private TabPage tabAdjLevelPole;
        private GroupBox grpAdjSettings;
        private GroupBox grpInterpolSettings;
        private GroupBox grpCorrLevelPolesSettings;
        internal Grid gridAdjSettings;
        internal Grid gridInterpolSettings;
        internal Grid gridCorrLevelPoleSettings;
        private GroupBox grpCalibrLevelPoles;
        private Button btnCalibrLevelPoleEdit;
        private CheckBox chkLevelPoleEpochSel;
        private ComboBox cboLevelPole;
        internal Grid gridCalibrLevelPoles;
        private GroupBox grpMeasSelection;
        private Button btnMeasSelEdit;
        internal Grid gridMeasSel;
        private Button btnMeasureFind;
        private ComboBox cboEpoch;
        private CheckBox chkAutoCompleteCorrInstr;
        private Button btnStdDevReload;
        private CheckBox chkSelectedPts;
        private CtxtMnuPointsGridAdapter ctxtMnuGridAdjSettings;
        private CtxtMnuPointsGridAdapter ctxtMnuPointsGridFixedPts;
        private CtxtMnuPointsGridAdapter ctxtMnuGridInterpolSettings;
        private CtxtMnuPointsGridAdapter ctxtMnuGridCorrLevelPoleSettings;
        private CtxtMnuGridAdapter ctxtMnuGridCorrInstr;
        private CtxtMnuGridAdapter ctxtMnuGridCalibrLevelPoles;
        private CtxtMnuPointsGridAdapter ctxtMnuPointsGridMeasSel;
        private CheckBox chkTopo;
        private CheckBox chkTemperature;
        private Button btnAdjOptEdit;
        private Button btnInterpolOptEdit;
        private Button btnLevelPoleOptEdit;
        private CheckBox chkInclRejectedMeas;

        /// <summary>
        /// The editor and view arrays for each grid are allocated with the same length as that
        /// grid's header array (8 for the points grid), so they line up index by index; changing
        /// one length without the other two breaks that alignment.
        /// </summary>
        SourceGrid.Cells.ColumnHeader[] colHeadersPoints =
            new SourceGrid.Cells.ColumnHeader[8];
        SourceGrid.Cells.Editors.EditorBase[] cellEditorsPoints =
            new SourceGrid.Cells.Editors.EditorBase[8];
        SourceGrid.Cells.Views.ViewBase[] cellViewsPoints =
            new SourceGrid.Cells.Views.ViewBase[8];

        /// <summary>
        /// The adjustment-settings triple uses length 9, one more than the points grid.
        /// </summary>
        SourceGrid.Cells.ColumnHeader[] colHeadersAdjSettings =
            new SourceGrid.Cells.ColumnHeader[9];
        SourceGrid.Cells.Editors.EditorBase[] cellEditorsAdjSettings =
            new SourceGrid.Cells.Editors.EditorBase[9];
        SourceGrid.Cells.Views.ViewBase[] cellViewsAdjSettings =
            new SourceGrid.Cells.Views.ViewBase[9];

        /// <summary>
        /// Interpolation settings, level-pole correction settings and measurement selection each
        /// use length 7.
        /// </summary>
        SourceGrid.Cells.ColumnHeader[] colHeadersInterpolSettings =
            new SourceGrid.Cells.ColumnHeader[7];
        SourceGrid.Cells.Editors.EditorBase[] cellEditorsInterpolSettings =
            new SourceGrid.Cells.Editors.EditorBase[7];
        SourceGrid.Cells.Views.ViewBase[] cellViewsInterpolSettings =
            new SourceGrid.Cells.Views.ViewBase[7];

        SourceGrid.Cells.ColumnHeader[] colHeadersCorrLevelPoleSettings =
            new SourceGrid.Cells.ColumnHeader[7];
        SourceGrid.Cells.Editors.EditorBase[] cellEditorsCorrLevelPoleSettings =
            new SourceGrid.Cells.Editors.EditorBase[7];
        SourceGrid.Cells.Views.ViewBase[] cellViewsCorrLevelPoleSettings =
            new SourceGrid.Cells.Views.ViewBase[7];

        /// <summary>
        /// The instrument-correction and level-pole calibration triples each use length 5.
        /// </summary>
        SourceGrid.Cells.ColumnHeader[] colHeadersCorrInstr =
            new SourceGrid.Cells.ColumnHeader[5];
        SourceGrid.Cells.Editors.EditorBase[] cellEditorsCorrInstr =
            new SourceGrid.Cells.Editors.EditorBase[5];
        SourceGrid.Cells.Views.ViewBase[] cellViewsCorrInstr =
            new SourceGrid.Cells.Views.ViewBase[5];

        SourceGrid.Cells.ColumnHeader[] colHeadersCalibrLevelPoles =
            new SourceGrid.Cells.ColumnHeader[5];
        SourceGrid.Cells.Editors.EditorBase[] cellEditorsCalibrLevelPoles =
            new SourceGrid.Cells.Editors.EditorBase[5];
        SourceGrid.Cells.Views.ViewBase[] cellViewsCalibrLevelPoles =
            new SourceGrid.Cells.Views.ViewBase[5];

        SourceGrid.Cells.ColumnHeader[] colHeadersMeasSel =
            new SourceGrid.Cells.ColumnHeader[7];
        SourceGrid.Cells.Editors.EditorBase[] cellEditorsMeasSel =
            new SourceGrid.Cells.Editors.EditorBase[7];
        SourceGrid.Cells.Views.ViewBase[] cellViewsMeasSel =
            new SourceGrid.Cells.Views.ViewBase[7];

        /// <summary>
        /// The single construction path behind both public constructors; debug controls this form's
        /// flag and several static debug switches set below.
        /// </summary>
        private ParametersWindow(MainForm parent, Output.DebugType debug) {

            _parent = parent;
            // Individual keeps whatever _debug already holds; any other mode sets it to true
            // unless it is None. For example, None gives false, and any mode other than None or
            // Individual gives true.
            _debug = (debug == Output.DebugType.Individual) ? _debug : (debug != Output.DebugType.None);
            // The message is always built, including the parent's runtime type name or the text
            // null, whatever value _debug has.
            Output.WriteInfo(_debug, "call constructor ParametersWindow(MainForm parent=" +
                    ((parent != null) ? parent.GetType().ToString() : "null") +
                    ", DebugType debug=" + debug.ToString() + ")");

            // Creates every control referenced below, so it must run before any adapter, grid or
            // combo box is touched.
            InitializeComponent();

            // With a null parent (the designer path) construction stops here: nothing is
            // registered, no callbacks are wired, no events are subscribed and the static debug
            // switches are not changed.
            if (_parent == null) return;

            // Hands this window to the parent before any callbacks are wired.
            _parent.SetParamWindow(this);

            //register callbacks
            ctxtMnuPointsGridFixedPts.SetMembers(
                _parent.GetTransformer(), gridPoints,
                (ctxtMnuGridFixedPts_Opening),
                (CtxtMnuPointsGridAdapter.CtxtMnu_PointsReload_Callback)
                    (ctxtMnuGridFixedPtsReload_Click),
                null,
                (CtxtMnuPointsGridAdapter.UpdatePointsCountCallback)
                    (UpdatePointsCount),
                (CtxtMnuGridAdapter.Cells_OnValueChanged_Callback)
                    (GridPoints_OnValueChanged)
           );
            // The three settings grids get only their Opening handler; the two trailing arguments
            // are null, so these menus receive no further callbacks from this window.
            ctxtMnuGridAdjSettings.SetMembers(
                _parent.GetTransformer(), gridAdjSettings,
                (ctxtMnuGridAdjSettings_Opening),
                null, null
           );
            ctxtMnuGridInterpolSettings.SetMembers(
                _parent.GetTransformer(), gridInterpolSettings,
                (ctxtMnuGridInterpolSettings_Opening),
                null, null
           );
            ctxtMnuGridCorrLevelPoleSettings.SetMembers(
                _parent.GetTransformer(), gridCorrLevelPoleSettings,
                (ctxtMnuGridCorrLevelPoleSettings_Opening),
                null, null
           );
            // The clear, row-remove, load-line and selection-changed callbacks come from factory
            // methods called here once with false, so the adapter keeps the delegates produced at
            // construction time.
            ctxtMnuGridCorrInstr.SetMembers(
                _parent.GetTransformer(), gridCorrInstr,
                (ctxtMnuGridCorrInstr_Opening),
                (CtxtMnuGridAdapter.CtxtMnu_GridReload_Callback)
                    (ctxtMnuGridCorrInstrReload_Click),
                GetGridCorrInstrClearCallback(false),
                GetGridCorrInstrRowRemoveCallback(false),
                GetGridCorrInstrLoadGridLineCallback(false),
                (CtxtMnuGridAdapter.Cells_OnValueChanged_Callback)
                    (GridCorrInstr_OnValueChanged),
                GetGridSelectionChangedCallback(false)
           );
            // The level-pole calibration grid gets reload and clear handlers; its last two
            // arguments are null.
            ctxtMnuGridCalibrLevelPoles.SetMembers(
                _parent.GetTransformer(), gridCalibrLevelPoles,
                (ctxtMnuGridCalibrLevelPoles_Opening),
                (CtxtMnuGridAdapter.CtxtMnu_GridReload_Callback)
                    (ctxtMnuGridCalibrLevelPolesReload_Click),
                (CtxtMnuGridAdapter.CtxtMnu_GridClear_Callback)
                    (ctxtMnuGridCalibrLevelPolesClear_Click),
                null, null
           );
            // The measurement-selection grid gets reload and delete-all handlers, using the
            // points-grid adapter delegate types.
            ctxtMnuPointsGridMeasSel.SetMembers(
                _parent.GetTransformer(), gridMeasSel,
                (ctxtMnuGridMeasSel_Opening),
                (CtxtMnuPointsGridAdapter.CtxtMnu_PointsReload_Callback)
                    (ctxtMnuGridMeasSelReload_Click),
                (CtxtMnuPointsGridAdapter.CtxtMnu_PointsDelAll_Callback)
                    (ctxtMnuGridMeasSelDelAll_Click)
           );

            // The same Individual-or-not rule as for _debug, applied to static switches. These are
            // shared by every instance, so constructing a second window with another mode changes
            // them for all.
            ContextMnuPointEdit.Debug = (debug == Output.DebugType.Individual) ? ContextMnuPointEdit.Debug : (debug != Output.DebugType.None);
            ContextMnuGridEdit.Debug = (debug == Output.DebugType.Individual) ? ContextMnuGridEdit.Debug : (debug != Output.DebugType.None);

            // Each grid gets a back-reference to this window and to the adapter configured above,
            // so the adapter already holds its callbacks when the grid receives it.
            gridPoints.SetMembers(this, ctxtMnuPointsGridFixedPts);
            gridAdjSettings.SetMembers(this, ctxtMnuGridAdjSettings);
            gridInterpolSettings.SetMembers(this, ctxtMnuGridInterpolSettings);
            gridCorrLevelPoleSettings.SetMembers(this, ctxtMnuGridCorrLevelPoleSettings);
            gridCorrInstr.SetMembers(this, ctxtMnuGridCorrInstr);
            gridCalibrLevelPoles.SetMembers(this, ctxtMnuGridCalibrLevelPoles);
            gridMeasSel.SetMembers(this, ctxtMnuPointsGridMeasSel);

            // Static debug switches again: Individual leaves each one unchanged, None turns it off
            // and any other mode turns it on.
            Grid.Debugging = (debug == Output.DebugType.Individual) ? Grid.Debugging : (debug != Output.DebugType.None);
            GridBase.Debug = (debug == Output.DebugType.Individual) ? GridBase.Debug : (debug != Output.DebugType.None);
            GridEventController.Debug = (debug == Output.DebugType.Individual) ? GridEventController.Debug : (debug != Output.DebugType.None);

            //subscribe to events
            cboLevelPole.MouseWheel +=
                new MouseEventHandler(cboDisablingMouseWheel);
            // The same pair of handlers goes on exactly seven combo boxes: level pole, epoch, the
            // calibration, instrument-correction and measurement-selection file combos, the
            // instrument combo and the topology file combo. The adjustment-type and plot combos
            // are not included.
            cboLevelPole.KeyDown +=
                new KeyEventHandler(cboDisablingKeyDown);

            cboEpoch.MouseWheel +=
                new MouseEventHandler(cboDisablingMouseWheel);
            cboEpoch.KeyDown +=
                new KeyEventHandler(cboDisablingKeyDown);

            cboCalibrFileLevelPoles.MouseWheel +=
                new MouseEventHandler(cboDisablingMouseWheel);
            cboCalibrFileLevelPoles.KeyDown +=
                new KeyEventHandler(cboDisablingKeyDown);

            cboInstr.MouseWheel +=
                new MouseEventHandler(cboDisablingMouseWheel);
            cboInstr.KeyDown +=
                new KeyEventHandler(cboDisablingKeyDown);

            cboCorrFileInstr.MouseWheel +=
                new MouseEventHandler(cboDisablingMouseWheel);
            cboCorrFileInstr.KeyDown +=
                new KeyEventHandler(cboDisablingKeyDown);

            cboMeasSelFile.MouseWheel +=
                new MouseEventHandler(cboDisablingMouseWheel);
            cboMeasSelFile.KeyDown +=
                new KeyEventHandler(cboDisablingKeyDown);

            cboTopologyFile.MouseWheel +=
                new MouseEventHandler(cboDisablingMouseWheel);
            cboTopologyFile.KeyDown +=
                new KeyEventHandler(cboDisablingKeyDown);
        }

        /// <summary>
        /// The public constructor takes its debug mode from LnausTransformer.Debugging, the same
        /// source the designer constructor uses.
        /// </summary>
        public ParametersWindow(MainForm parent) : this(parent, LnausTransformer.Debugging) { }

        /// <summary>
        /// Returns the name of a private static event-key field for the given event type, or null
        /// for any value not handled by the switch.
        /// </summary>
        static public string GetEventHandlerName(EventHandlerType type) {
            string retval = null;

            switch (type) {
                // Probes ComboBox through reflection on every call rather than caching the result.
                // A non-null field found under the first name selects that name; otherwise the
                // second name is returned without checking that it exists.
                case EventHandlerType.SelectedIndexChanged: {
                        // The private key field of ComboBox: "EVENT_SELECTEDINDEXCHANGED" in .NET, "SelectedIndexChangedEvent" in Mono.
                        retval = typeof(ComboBox).GetField("EVENT_SELECTEDINDEXCHANGED", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static) != null ?
                            "EVENT_SELECTEDINDEXCHANGED" : "SelectedIndexChangedEvent";
                    }
                    break;
                // Returned as a fixed string with no reflection check, unlike the
                // SelectedIndexChanged case.
                case EventHandlerType.MouseWheel: {
                        retval = "EVENT_MOUSEWHEEL";
                    }
                    break;
            }
            return retval;
        }
        /// <summary>
        /// Parameterless convenience overload that always passes false to the full
        /// GetSettingsFromGui.
        /// </summary>
        public LnausSettings GetSettingsFromGui() {
            return GetSettingsFromGui(false);
        }
    }
}
