namespace dortavel.geodesy.geosuite.transformer.ltop {
  public partial class ParametersWindow : System.Windows.Forms.Form {
    /// <summary>
    /// Reference to the calling tab page.
    /// </summary>
    private MainForm _parent;

    /// <summary>
    /// The coordinate file format.
    /// </summary>
    private FileFormatInfo _coordinatesFileFormat;

    private System.Collections.Generic.List<Point> _coordinates;

    private System.Collections.Generic.List<string> _measuresUsedAziGroups;

    private System.Collections.Generic.List<string> _measuresUsedDirGroups;

    private System.Collections.Generic.List<string> _measuresUsedDistGroups;

    private System.Collections.Generic.List<string> _measuresUsedGnssSessionNames;

    private Instrument[] _theodolites;

    private Instrument[] _distomats;

    /// <summary>Readonly editor for the point name.</summary>
    private SourceGrid.Cells.Editors.EditorBase cellEditorPointReadOnly;

    /// <summary>
    /// Reference to the control which had the previous focus before a message box has opened.
    /// </summary>
    private System.Windows.Forms.Control _previousFocus;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>Popup menu Point Insert Above.</summary>
    private System.Windows.Forms.ToolStripMenuItem mnuShortcutInsertAbove;

    /// <summary>File with additional oirientation points.</summary>
    private System.Windows.Forms.ComboBox cboCoordinateFile;

    /// <summary>Context menu supplementary points.</summary>
    internal System.Windows.Forms.ContextMenuStrip ctxtMnuSuppPts;

    /// <summary>Reload supplementary points.</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsReload;

    /// <summary>Separator 1 within menu supplementary points.</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuSuppPtsSep1;

    /// <summary>Copy</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsCopy;

    /// <summary>Separator 2 within menu supplementary points.</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuSuppPtsSep2;

    /// <summary>Select all</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsCheckAll;

    /// <summary>Remove all</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsDelAll;

    /// <summary>Separator 2 within menu supplementary points.</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuSuppPtsSep3;

    /// <summary>Sort</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsSort;

    /// <summary>Sort ascending</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsSortAsc;

    /// <summary>Sort descending</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsSortDesc;

    /// <summary>Check above coordinates</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsCheck;

    /// <summary>Edit</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsEdit;

    /// <summary>Open point selecting window. Button.</summary>
    private System.Windows.Forms.Button btnPointsFind;

    /// <summary>Open coordinate file. Button.</summary>
    private System.Windows.Forms.Button btnCoordinateFile;

    /// <summary>Planimetric constraint points.</summary>
    private System.Windows.Forms.CheckBox chkPreanaPla;

    /// <summary>Label Transformation, tolerance</summary>
    private System.Windows.Forms.Label lblTransTol;

    /// <summary>Tab Datum</summary>
    private System.Windows.Forms.TabPage tabDatum;

    /// <summary>Display point selection window</summary>
    private System.Windows.Forms.Button btnPoints;

    /// <summary>Grid displaying the supplementary points</summary>
    private SourceGrid.Grid gridPoints;

    /// <summary>Measurement point counter</summary>
    private System.Windows.Forms.Label lblPointsCount;

    /// <summary>Reset button</summary>
    private System.Windows.Forms.Button btnReset;

    /// <summary>Anchor: bottm</summary>
    private System.Windows.Forms.Panel panBottom;

    /// <summary>Cancel button</summary>
    private System.Windows.Forms.Button btnCancel;

    /// <summary>OK button</summary>
    private System.Windows.Forms.Button btnOk;

    /// <summary>Popup menu Point Insert End.</summary>
    private System.Windows.Forms.ToolStripMenuItem mnuShortcutAdd;

    /// <summary>Popup menu Point.</summary>
    private System.Windows.Forms.ToolStripMenuItem mnuShortcut;

    /// <summary>Popup menu Point Delete.</summary>
    private System.Windows.Forms.ToolStripMenuItem mnuShortcutRemove;

    /// <summary>Context menu supplementary points.</summary>
    private System.Windows.Forms.MenuStrip mnuShortcuts;

    /// <summary>Tab functional</summary>
    private System.Windows.Forms.TabPage tabFunctional;

    /// <summary>Adjustment type</summary>
    private System.Windows.Forms.Label lblAdjType;

    /// <summary>Info label Adjustment type; 1D, 2D or 3D</summary>
    private System.Windows.Forms.Label lblSurveyTypeInfo;

    /// <summary>Adjustment type; 2D or 1D</summary>
    private System.Windows.Forms.ComboBox cboAdjTypePla;

    /// <summary>Robust estimation</summary>
    private System.Windows.Forms.TextBox txtRobustPla;

    /// <summary>Configuration</summary>
    private System.Windows.Forms.Label lblConfigPla;

    /// <summary>Tab configuration</summary>
    private System.Windows.Forms.TabPage tabConfig;

    /// <summary>TabControl parameters</summary>
    private System.Windows.Forms.TabControl tabParameters;

    /// <summary>Network name</summary>
    private System.Windows.Forms.TextBox txtDataset;

    /// <summary>Label Network name</summary>
    private System.Windows.Forms.Label lblDataset;

    /// <summary>Label survey type: 1D, 2D or 3D</summary>
    private System.Windows.Forms.Label lblSurveyType;

    /// <summary>Drop down list survey type: 1D, 2D or 3D</summary>
    private System.Windows.Forms.ComboBox cboSurveyType;

    /// <summary>Group Adjustment type</summary>
    private System.Windows.Forms.GroupBox grpAdjType;

    /// <summary>Configuration</summary>
    private System.Windows.Forms.Label lblConfigAlt;

    /// <summary>Adjustment type; 1D or 3D</summary>
    private System.Windows.Forms.ComboBox cboAdjTypeAlt;

    /// <summary>Label Weight coordinate points</summary>
    private System.Windows.Forms.Label lblPreana;

    /// <summary>Height constraint points</summary>
    private System.Windows.Forms.CheckBox chkPreanaAlt;

    /// <summary>Height robust estimation</summary>
    private System.Windows.Forms.CheckBox chkRobustAlt;

    /// <summary>Planimetric robust estimation</summary>
    private System.Windows.Forms.CheckBox chkRobustPla;

    /// <summary>Label Robust estimation</summary>
    private System.Windows.Forms.Label lblRobust;

    /// <summary>Robust estimatio</summary>
    private System.Windows.Forms.TextBox txtRobustAlt;

    /// <summary>Panel locked</summary>
    private System.Windows.Forms.Panel panLocked;

    /// <summary>Lock sign</summary>
    private System.Windows.Forms.Label lblLocked;

    /// <summary>Group iteration end</summary>
    private System.Windows.Forms.GroupBox grpEnd;

    /// <summary>Iteration counter</summary>
    private System.Windows.Forms.NumericUpDown numIterAlt;

    /// <summary>Planimetric iteration counter</summary>
    private System.Windows.Forms.NumericUpDown numIterPla;

    /// <summary>Height break off limit</summary>
    private System.Windows.Forms.TextBox txtBreakOffAlt;

    /// <summary>Label Break off limit</summary>
    private System.Windows.Forms.Label lblBreakOff;

    /// <summary>Label Iterations</summary>
    private System.Windows.Forms.Label lblIterations;

    /// <summary>Break off limit</summary>
    private System.Windows.Forms.TextBox txtBreakOffPla;

    /// <summary>Group optional Parameters</summary>
    private System.Windows.Forms.GroupBox grpOptParam;

    /// <summary>Reduction distanca</summary>
    private System.Windows.Forms.ComboBox cboDistRed;

    /// <summary>Label Reduction distance</summary>
    private System.Windows.Forms.Label lblDistRed;

    /// <summary>Azimuth deviation Reduction</summary>
    private System.Windows.Forms.CheckBox chkAziRed;

    /// <summary>Reload points</summary>
    private System.Windows.Forms.Button btnPointsReload;

    /// <summary>Group adjustment free</summary>
    private System.Windows.Forms.GroupBox grpAdjFreeDef;

    /// <summary>Drop down list fixed point</summary>
    private System.Windows.Forms.ComboBox cboFreeFixedPtPla;

    /// <summary>Label fixed point</summary>
    private System.Windows.Forms.Label lblFreeFixedPt;

    /// <summary>Azimuth value</summary>
    private System.Windows.Forms.TextBox txtFreeAziValue;

    /// <summary>Drop down list target point</summary>
    private System.Windows.Forms.ComboBox cboFreeAziPt;

    /// <summary>Label target point</summary>
    private System.Windows.Forms.Label lblFreeAziPt;

    /// <summary>Label Type value</summary>
    private System.Windows.Forms.Label lblFreeAziTypeVal;

    /// <summary>Drop down list type</summary>
    private System.Windows.Forms.ComboBox cboFreeAziType;

    /// <summary>Drop down list fixed point</summary>
    private System.Windows.Forms.ComboBox cboFreeFixedPtAlt;

    /// <summary>Group select coordinate points</summary>
    private System.Windows.Forms.GroupBox grpGnss;

    /// <summary>Grid  GNSS vectors</summary>
    private SourceGrid.Grid gridGnss;

    /// <summary>Context menu GNSS</summary>
    internal System.Windows.Forms.ContextMenuStrip ctxtMnuGnss;

    /// <summary>Copy</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGnssCopy;

    /// <summary>Separator 1 within menu GNSS</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuGnssSep1;

    /// <summary>Add</summary>
    internal System.Windows.Forms.ToolStripMenuItem ctxtMnuGnssRowAdd;

    /// <summary>Insert</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGnssRowInsert;

    /// <summary>Remove</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGnssRowRemove;

    /// <summary>Separator 2 within menu GNSS</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuGnssSep2;

    /// <summary>Sort</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGnssSort;

    /// <summary>Sort ascending</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGnssSortAsc;

    /// <summary>Sort descending</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGnssSortDesc;

    /// <summary>Edit</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGnssEdit;

    /// <summary>Window for selecting GNSS vectors. Button.</summary>
    private System.Windows.Forms.Button btnGnss;

    /// <summary>Remove all</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGnssClear;

    /// <summary>Separator 3 within menu GNSS</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuGnssSep3;

    /// <summary>Popup menu Observation Add.</summary>
    private System.Windows.Forms.ToolStripMenuItem mnuShortcutAdd2;

    /// <summary>Tab Stochastics</summary>
    private System.Windows.Forms.TabPage tabStochastic;

    /// <summary>Group Stochastics; Planimetrics</summary>
    private System.Windows.Forms.GroupBox grpStdDevPla;

    /// <summary>Distance stdDev</summary>
    private System.Windows.Forms.TextBox txtStdDevAzi;

    /// <summary>Label Standard deviation of the azimuth measurement</summary>
    private System.Windows.Forms.Label lblStdDevAzi;

    /// <summary>Direction std.-dev.</summary>
    private System.Windows.Forms.TextBox txtStdDevDir;

    /// <summary>Label Advice of thumb</summary>
    private System.Windows.Forms.Label lblStdDevAdvice;

    /// <summary>Label standard deviation of the direction measurement</summary>
    private System.Windows.Forms.Label lblStdDevDir;

    /// <summary>Label centering STD</summary>
    private System.Windows.Forms.Label lblStdDevCenter;

    /// <summary>Standard deviation of the centering. In meters</summary>
    private System.Windows.Forms.TextBox txtStdDevCenter;

    /// <summary>Label standard deviation (distance factor) of the EDM instrument</summary>
    private System.Windows.Forms.Label lblStdDevDistC;

    /// <summary>Standard deviation of the distance measurement in mm of the EDM</summary>
    private System.Windows.Forms.TextBox txtStdDevDistC;

    /// <summary>Standard deviation of the distance measurement in mm of the EDM</summary>
    private System.Windows.Forms.TextBox txtStdDevDistB;

    /// <summary>Label standard deviation (distance) of the EDM instrument</summary>
    private System.Windows.Forms.Label lblStdDevDistB;

    /// <summary>Label standard deviation (point) of the EDM instrument</summary>
    private System.Windows.Forms.Label lblStdDevDistA;

    /// <summary>Standard deviation of the distance measurement in mm of the EDM</summary>
    private System.Windows.Forms.TextBox txtStdDevDistA;

    /// <summary>Label standard deviation of the distance measurements</summary>
    private System.Windows.Forms.Label lblStdDevDist;

    /// <summary>Group Observation goups</summary>
    private System.Windows.Forms.GroupBox grpGroups;

    /// <summary>Grid for observation groups; distances</summary>
    private SourceGrid.Grid gridGroupsDist;

    /// <summary>Observation groups label; directions</summary>
    private System.Windows.Forms.Label lblGroupsDir;

    /// <summary>Grid for observation groups; directions</summary>
    private SourceGrid.Grid gridGroupsDir;

    /// <summary>Grid for observation groups; azimuths</summary>
    private SourceGrid.Grid gridGroupsAzi;

    /// <summary>Observation groups label; azimuths</summary>
    private System.Windows.Forms.Label lblGroupsAzi;

    /// <summary>TabControl Groups</summary>
    private System.Windows.Forms.TabControl tabGroups;

    /// <summary>Tab control observation groups; distances</summary>
    private System.Windows.Forms.TabPage tabGroupsDist;

    /// <summary>Tab control observation groups; directions and azimuths</summary>
    private System.Windows.Forms.TabPage tabGroupsDirAzi;

    /// <summary>Observation groups label; distances</summary>
    private System.Windows.Forms.Label lblGroupsDist;

    /// <summary>Directional orientation correction</summary>
    private System.Windows.Forms.Label lblCorrAdd;
    private SourceGrid.Grid gridCorrAdd;

    /// <summary>Directional scale correction</summary>
    private System.Windows.Forms.Label lblCorrScale;
    private SourceGrid.Grid gridCorrScale;
    private System.Windows.Forms.TabControl tabStoch;
    private System.Windows.Forms.TabPage tabStochPla;
    private System.Windows.Forms.TabPage tabStochAlt;
    private System.Windows.Forms.TabControl tabRelativeErrReliability;
    private System.Windows.Forms.TabPage tabRelativeErrReliabilityPla;
    private System.Windows.Forms.TabPage tabRelativeErrReliabilityAlt;
    private System.Windows.Forms.GroupBox grpStdDevAlt;

    /// <summary>Height std.-dev.</summary>
    private System.Windows.Forms.TextBox txtStdDevHiHsInacc;

    /// <summary>Label: Height difference uncertain</summary>
    private System.Windows.Forms.Label lblStdDevHiHsInacc;

    /// <summary>Label: Height difference of high precise HE instruments</summary>
    private System.Windows.Forms.Label lblStdDevHiHsAcc;

    /// <summary>Standard deviation of: Height difference of high precise HE instruments. In [mm]</summary>
    private System.Windows.Forms.TextBox txtStdDevHiHsAcc;

    /// <summary>Standard deviation of: Trigonometric levelling with uncertain distance measurements. In [mm]</summary>
    private System.Windows.Forms.TextBox txtStdDevVertDistInacc;

    /// <summary>Label: Trigonometric levelling with uncertain distance measurements</summary>
    private System.Windows.Forms.Label lblStdDevVertDistInacc;

    /// <summary>Overall std-dev vertical and distance</summary>
    private System.Windows.Forms.TextBox txtStdDevVert;

    /// <summary>Label std dev for vertical angle and distance measurements</summary>
    private System.Windows.Forms.Label lblStdDevVert;

    /// <summary>Label: Trigonometric lvelling with accurate distance measurements</summary>
    private System.Windows.Forms.Label lblStdDevVertDistAcc;

    /// <summary>Standard deviation of: Trigonometric lvelling with accurate distance measurements. In [mm]</summary>
    private System.Windows.Forms.TextBox txtStdDevVertDistAcc;

    /// <summary>Group projection parameters</summary>
    private System.Windows.Forms.GroupBox grpProj;

    /// <summary>Group points</summary>
    private System.Windows.Forms.GroupBox grpPoints;

    /// <summary>Group fundamental point</summary>
    private System.Windows.Forms.GroupBox grpFundPoint;

    /// <summary>Group coordinate file</summary>
    private System.Windows.Forms.GroupBox grpCoordFile;

    /// <summary>Radio button geographic coordinates</summary>
    private System.Windows.Forms.RadioButton radFundPtCog;

    /// <summary>TextBox E</summary>
    private System.Windows.Forms.TextBox txtFundPtE;

    /// <summary>Label E</summary>
    private System.Windows.Forms.Label lblFundPtE;

    /// <summary>Label Values</summary>
    private System.Windows.Forms.Label lblFundPtCoord;

    /// <summary>TextBox Name</summary>
    private System.Windows.Forms.TextBox txtFundPtName;

    /// <summary>Label Name</summary>
    private System.Windows.Forms.Label lblFundPtName;

    /// <summary>Label e2</summary>
    private System.Windows.Forms.Label lblEllipsoidE2;

    /// <summary>Label a</summary>
    private System.Windows.Forms.Label lblEllipsoidA;

    /// <summary>TExtBox e2</summary>
    private System.Windows.Forms.TextBox txtEllipsoidE2;

    /// <summary>Box a</summary>
    private System.Windows.Forms.TextBox txtEllipsoidA;

    /// <summary>Label ellipsoid</summary>
    private System.Windows.Forms.Label lblEllipsoid;

    /// <summary>Drop down list reference system</summary>
    private System.Windows.Forms.ComboBox cboRefSys;

    /// <summary>Label reference system</summary>
    private System.Windows.Forms.Label lblRefSys;

    /// <summary>Radio button values</summary>
    private System.Windows.Forms.RadioButton radFundPtValues;

    /// <summary>TextBox: H</summary>
    private System.Windows.Forms.TextBox txtFundPtH;

    /// <summary>TextBox: N</summary>
    private System.Windows.Forms.TextBox txtFundPtN;

    /// <summary>Label: H</summary>
    private System.Windows.Forms.Label lblFundPtH;

    /// <summary>Label: N</summary>
    private System.Windows.Forms.Label lblFundPtN;

    /// <summary>Label Ellipsoid name</summary>
    private System.Windows.Forms.Label lblEllipsoidName;

    /// <summary>Label standard deviation of the group levelling measurements</summary>
    private System.Windows.Forms.Label lblStdDevGroupLevelling;

    /// <summary>Group trigonometric leveling</summary>
    private System.Windows.Forms.TextBox txtStdDevGroupLevelling;

    /// <summary>Group reciprocal handling</summary>
    private System.Windows.Forms.GroupBox grpReciprocal;

    /// <summary>Labeld reciprocal handling</summary>
    private System.Windows.Forms.Label lblReciprocalHandling;

    /// <summary>Label correction factor for reciprocal vertical angles</summary>
    private System.Windows.Forms.Label lblReciprocalFactor;

    /// <summary>TextBox correction factor for reciprocal vertical angles</summary>
    private System.Windows.Forms.TextBox txtReciprocalFactor;

    /// <summary>drop down list reciprocal handling</summary>
    private System.Windows.Forms.ComboBox cboReciprocalHandling;

    /// <summary>Group Refraction</summary>
    private System.Windows.Forms.GroupBox grpRefraction;

    /// <summary>Label: Refraction coefficient for vertical angle measurements</summary>
    private System.Windows.Forms.Label lblRefracCoeff;

    /// <summary>Label std-dev refraction coefficient for vertical angle measurements</summary>
    private System.Windows.Forms.Label lblRefracStdDev;

    /// <summary>std.-dev. refraction coefficient for vertical angle measurements</summary>
    private System.Windows.Forms.TextBox txtRefracStdDev;

    /// <summary>Refraction coefficient for vertical angle measurements</summary>
    private System.Windows.Forms.TextBox txtRefracCoeff;

    /// <summary>Planimetric std.-dev.</summary>
    private System.Windows.Forms.TextBox txtStdDevGnssPla;

    /// <summary>Label: Planimetric std.-dev.</summary>
    private System.Windows.Forms.Label lblStdDevGnssPla;

    /// <summary>Height std.-dev.</summary>
    private System.Windows.Forms.TextBox txtStdDevGnssAlt;

    /// <summary>Label: Height std.-dev.</summary>
    private System.Windows.Forms.Label lblStdDevGnssAlt;

    /// <summary>Planimetric standard deviation of the public approximated coordinates of the added points. In [mm]</summary>
    private System.Windows.Forms.TextBox txtStdDevCoordPla;

    /// <summary>Label: Planimetric standard deviation</summary>
    private System.Windows.Forms.Label lblStdDevCoordPla;

    /// <summary>Standard deviation of the public approximated heights of the added points. In [mm]</summary>
    private System.Windows.Forms.TextBox txtStdDevCoordAlt;

    /// <summary>Label: Height standard deviation</summary>
    private System.Windows.Forms.Label lblStdDevCoordAlt;

    /// <summary>Tab reliability</summary>
    private System.Windows.Forms.TabPage tabReliability;

    /// <summary>Group Absolute thresholds ellipses</summary>
    private System.Windows.Forms.GroupBox grpRelCadastral;

    /// <summary>GroupIntern thresholds alternative heitht</summary>
    private System.Windows.Forms.GroupBox grpRelInt;

    /// <summary>Label: Second order error ellipse</summary>
    private System.Windows.Forms.Label lblRelErr2nd;

    /// <summary>Second-order error ellipse</summary>
    private System.Windows.Forms.TextBox txtRelErr2ndPla;

    /// <summary>Label expected chi-square value</summary>
    private System.Windows.Forms.Label lblRelChi2;

    /// <summary>Label redundancy number</summary>
    private System.Windows.Forms.Label lblRelWi;

    /// <summary>Ground plan group confidence level test internal</summary>
    private System.Windows.Forms.GroupBox grpRelConfidence;

    /// <summary>Drop down list confidence level</summary>
    private System.Windows.Forms.ComboBox cboRelConfidence;

    /// <summary>Label: Confidence level</summary>
    private System.Windows.Forms.Label lblRelConfidence;

    /// <summary>Label limit for redundancy number</summary>
    private System.Windows.Forms.Label lblRelLimit;

    /// <summary>Drop down list calculation chi-square value</summary>
    private System.Windows.Forms.ComboBox cboRelCalcMethod;

    /// <summary>Label calculation method chi-square value</summary>
    private System.Windows.Forms.Label lblRelCalcMethod;

    /// <summary>Label Alt</summary>
    private System.Windows.Forms.Label lblRelAlt;

    /// <summary>Label Ground plan</summary>
    private System.Windows.Forms.Label lblRelPla;

    /// <summary>Label possible equality</summary>
    private System.Windows.Forms.Label lblRelChi2Equal;

    /// <summary>Expected chi-square value</summary>
    private System.Windows.Forms.TextBox txtRelChi2Alt;

    /// <summary>Alt redundancy number</summary>
    private System.Windows.Forms.TextBox txtRelWiAlt;

    /// <summary>Pla redundancy number</summary>
    private System.Windows.Forms.TextBox txtRelWiPla;

    /// <summary>Expected chi-square value</summary>
    private System.Windows.Forms.TextBox txtRelChi2Pla;

    /// <summary>Alt Second-order error ellipse</summary>
    private System.Windows.Forms.TextBox txtRelErr2ndAlt;

    /// <summary>Label accuracy category</summary>
    private System.Windows.Forms.Label lblRelCat;

    /// <summary>Label limit values</summary>
    private System.Windows.Forms.Label lblRelTol;

    /// <summary>Drop down list accuracy category</summary>
    private System.Windows.Forms.ComboBox cboRelCat;

    /// <summary>Drop down list limit values</summary>
    private System.Windows.Forms.ComboBox cboRelTol;

    /// <summary>Tab output</summary>
    private System.Windows.Forms.TabPage tabOutput;

    /// <summary>Group output content</summary>
    private System.Windows.Forms.GroupBox grpOutContent;

    /// <summary>Checkbox Alter format</summary>
    private System.Windows.Forms.CheckBox chkOutOldPrn;

    /// <summary>Drop down list language of output. German, French, Italian, English</summary>
    private System.Windows.Forms.ComboBox cboOutLang;

    /// <summary>Label For the alter format lines per page</summary>
    private System.Windows.Forms.Label lblOutOldPrnLpp;

    /// <summary>Label language of output</summary>
    private System.Windows.Forms.Label lblOutLang;

    /// <summary>DGN: Normal equation matrix</summary>
    private System.Windows.Forms.CheckBox chkOutNormalMat;

    /// <summary>Printing option: Report vertical deviations</summary>
    private System.Windows.Forms.CheckBox chkVertDevGeoid;

    /// <summary>Button Append</summary>
    private System.Windows.Forms.Button btnGnssAdd;

    /// <summary>Button delete</summary>
    private System.Windows.Forms.Button btnGnssDel;

    /// <summary>Both output lists: Absolute errors with ellipses that desire to apply to Av 93</summary>
    private System.Windows.Forms.CheckBox chkRelAv93;

    /// <summary>Group relative errors</summary>
    private System.Windows.Forms.GroupBox grpRelRelative;

    /// <summary>Label more precise approximated coordinates or a smaller standard deviation values for the approximated coordinates</summary>
    private System.Windows.Forms.Label lblStochCorrAdvice;

    /// <summary>Printing option: Report coefficient matrix</summary>
    private System.Windows.Forms.CheckBox chkOutCoeffMat;

    /// <summary>Printing option: Report normal equation matrix</summary>
    private System.Windows.Forms.CheckBox chkOutVarCovarMat;

    /// <summary>Button edit</summary>
    private System.Windows.Forms.Button btnRelEllEdit;

    /// <summary>Button delete</summary>
    private System.Windows.Forms.Button btnRelEllDel;

    /// <summary>Button Append</summary>
    private System.Windows.Forms.Button btnRelEllAdd;

    /// <summary>Button edit</summary>
    private System.Windows.Forms.Button btnRelErrAltEdit;

    /// <summary>Button delete</summary>
    private System.Windows.Forms.Button btnRelErrAltDel;

    /// <summary>Button Append</summary>
    private System.Windows.Forms.Button btnRelErrAltAdd;

    /// <summary>Cell Grid for thresholds Confidence ellipses</summary>
    private SourceGrid.Grid gridRelEll;

    /// <summary>Cell Grid for thresholds Relative heights</summary>
    private SourceGrid.Grid gridRelErrAlt;

    /// <summary>Context menu confidence Ellipses</summary>
    internal System.Windows.Forms.ContextMenuStrip ctxtMnuRelEll;

    /// <summary>Copy</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelEllCopy;

    /// <summary>Separator 0 within menu confidence Ellipses</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuRelEllSep0;

    /// <summary>Add</summary>
    internal System.Windows.Forms.ToolStripMenuItem ctxtMnuRelEllAdd;

    /// <summary>Insert</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelEllIns;

    /// <summary>Remove</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelEllDel;

    /// <summary>Separator 1 within menu confidence Ellipses</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuRelEllSep1;

    /// <summary>Remove all</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelEllClear;

    /// <summary>Separator 2 within menu confidence Ellipses</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuRelEllSep2;

    /// <summary>Sort</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelEllSort;

    /// <summary>Sort ascending</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelEllSortAsc;

    /// <summary>Sort descending</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelEllSortDesc;

    /// <summary>Label: Absolute thresholds confience ellipses</summary>
    private System.Windows.Forms.Label lblRelativeEllipses;

    /// <summary>Label: Absolute values relative heigts</summary>
    private System.Windows.Forms.Label lblRelativeRectangles;

    /// <summary>aLabel: Intern values alternative height</summary>
    private System.Windows.Forms.Label lblRelativeErrorsAlt;

    /// <summary>Label: Internal limit values alternative height for reliablility </summary>
    private System.Windows.Forms.Label lblRelativeReliabilitiesAlt;

    /// <summary>Grid for  thresholds Absolute relative height</summary>
    private SourceGrid.Grid gridRelRect;

    /// <summary>Grid for err thresholds Alternative height for reliabilities</summary>
    private SourceGrid.Grid gridRelReliabilityAlt;

    /// <summary>Context menu absolute relative heights</summary>
    internal System.Windows.Forms.ContextMenuStrip ctxtMnuRelRect;

    /// <summary>Copy</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelRectCopy;

    /// <summary>Separator 2 within menu confidence Ellipses</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuRelRectSep0;

    /// <summary>Add</summary>
    internal System.Windows.Forms.ToolStripMenuItem ctxtMnuRelRectAdd;

    /// <summary>EInsert</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelRectIns;

    /// <summary>Remove</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelRectDel;

    /// <summary>Separator 1 within menu confidence Ellipses</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuRelRectSep1;

    /// <summary>Remove all</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelRectClear;

    /// <summary>Separator 2 within menu confidence Ellipses</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuRelRectSep2;

    /// <summary>Sort</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelRectSort;

    /// <summary>Sort ascending</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelRectSortAsc;

    /// <summary>Sort descending</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelRectSortDesc;

    /// <summary>Button edit</summary>
    private System.Windows.Forms.Button btnRelRectEdit;

    /// <summary>Button delete</summary>
    private System.Windows.Forms.Button btnRelRectDel;

    /// <summary>Button Append</summary>
    private System.Windows.Forms.Button btnRelRectAdd;

    /// <summary>Button edit</summary>
    private System.Windows.Forms.Button btnRelReliabilityAltEdit;

    /// <summary>Button delete</summary>
    private System.Windows.Forms.Button btnRelReliabilityAltDel;

    /// <summary>Button Append</summary>
    private System.Windows.Forms.Button btnRelReliabilityAltAdd;

    /// <summary>Context menu absolute relative heights</summary>
    internal System.Windows.Forms.ContextMenuStrip ctxtMnuRelErrAlt;

    /// <summary>Copy</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelErrAltCopy;

    /// <summary>Separator 2 within menu confidence Ellipses</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuRelErrAltSep0;

    /// <summary>Add</summary>
    internal System.Windows.Forms.ToolStripMenuItem ctxtMnuRelErrAltAdd;

    /// <summary>EInsert</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelErrAltIns;

    /// <summary>Remove</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelErrAltDel;

    /// <summary>Separator 1 within menu confidence Ellipses</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuRelErrAltSep1;

    /// <summary>Remove all</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelErrAltClear;

    /// <summary>Separator 2 within menu confidence Ellipses</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuRelErrAltSep2;

    /// <summary>Sort</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelErrAltSort;

    /// <summary>Sort ascending</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelErrAltSortAsc;

    /// <summary>Sort descending</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelErrAltSortDesc;

    /// <summary>Context menu Error absolute heights</summary>
    internal System.Windows.Forms.ContextMenuStrip ctxtMnuRelReliabilityAlt;

    /// <summary>Copy</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelReliabilityAltCopy;

    /// <summary>Separator 2 within menu confidence Ellipses</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuRelReliabilityAltSep0;

    /// <summary>Add</summary>
    internal System.Windows.Forms.ToolStripMenuItem ctxtMnuRelReliabilityAltAdd;

    /// <summary>EInsert</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelReliabilityAltIns;

    /// <summary>Remove</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelReliabilityAltDel;

    /// <summary>Separator 1 within menu confidence Ellipses</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuRelReliabilityAltSep1;

    /// <summary>Remove all</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelReliabilityAltClear;

    /// <summary>Separator 2 within menu confidence Ellipses</summary>
    private System.Windows.Forms.ToolStripSeparator ctxtMnuRelReliabilityAltSep2;

    /// <summary>Sort</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelReliabilityAltSort;

    /// <summary>Sort ascending</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelReliabilityAltSortAsc;

    /// <summary>Sort descending</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuRelReliabilityAltSortDesc;

    /// <summary>User defined title line 2</summary>
    private System.Windows.Forms.TextBox txtOutTitle2;

    /// <summary>User defined title line 1</summary>
    private System.Windows.Forms.TextBox txtOutTitle1;

    /// <summary>Label user defined title 2</summary>
    private System.Windows.Forms.Label lblOutTitle2;

    /// <summary>Label United defined title 1</summary>
    private System.Windows.Forms.Label lblOutTitle1;

    /// <summary>Std. dev. of distance measurements</summary>
    private System.Windows.Forms.Label lblStdDevDistInstr;
    private System.Windows.Forms.ComboBox cboStdDevDistInstr;
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGnssImportMes;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.Button btnGnssImportMes;
    private System.Windows.Forms.NumericUpDown numOutOldPrnLpp;
    private System.Windows.Forms.GroupBox grpRelExt;
    private System.Windows.Forms.Button btnImport;
    private System.Windows.Forms.Label lblFreeNote;
    private System.Windows.Forms.Label lblAdjFreeMode;
    private System.Windows.Forms.ComboBox cboAdjFreeModePla;
    private System.Windows.Forms.ComboBox cboAdjFreeModeAlt;
    private System.Windows.Forms.Label lblFreeNotePla;
    private System.Windows.Forms.Label lblFreeNoteAlt;
    private System.Windows.Forms.Button btnExport;
    private System.Windows.Forms.CheckBox chkOutISUnits;

    internal System.Windows.Forms.ContextMenuStrip ctxtMnuGroup;

    /// <summary>Copy</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGroupCopy;

    /// <summary>Separator</summary>
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

    /// <summary>Append</summary>
    internal System.Windows.Forms.ToolStripMenuItem ctxtMnuGroupAdd;

    /// <summary>Insert</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGroupIns;

    /// <summary>Delete</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGroupDel;

    /// <summary>Separator</summary>
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

    /// <summary>Remove all</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGroupClear;

    /// <summary>Separator</summary>
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;

    /// <summary>Sort</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGroupSort;

    /// <summary>Ascending</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGroupSortAsc;

    /// <summary>Descending</summary>
    private System.Windows.Forms.ToolStripMenuItem ctxtMnuGroupSortDesc;
    private System.Windows.Forms.TextBox txtAdjFreeMes;
    private System.Windows.Forms.CheckBox chkAdjFreeMesGen;
    private System.Windows.Forms.CheckBox chkFreeAdjMesFile;
  }
}
