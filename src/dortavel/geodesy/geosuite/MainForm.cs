namespace dortavel.geodesy.geosuite
{
    using dortavel.geodesy.geosuite.transformer.transint;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using dortavel.geodesy.geosuite.transformer;
    using dortavel.geodesy.drawing;
    using System.Management;
    using dortavel.geodesy.updater;
    using WeifenLuo.WinFormsUI.Docking;
    using dortavel.geodesy.geosuite.topometric;

        /// <summary>
    /// GeoSuite main form (MDI parent)
    /// </summary>
    public partial class MainForm : Form
    {
        #region attributes

        /// <summary>
        /// This constructor leaves _startupFiles null. Code that reads StartupFiles must handle
        /// null as well as an empty array.
        /// </summary>
        public MainForm ()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// The array reference is stored as given, including null or empty, and nothing is opened
        /// here. The files are only remembered through StartupFiles.
        /// </summary>
        public MainForm(string[] filesToOpen)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _startupFiles = filesToOpen;            
        }

        #region main form references
        /// <summary>
        /// The project window
        /// </summary>
        private ProjectWindow _projectWindow;
        /// <summary>
        /// The setter replaces the stored reference. Null is accepted and not checked.
        /// </summary>
        internal string[] StartupFiles
        {
            set
            {
                _startupFiles = value;
            }
            get
            {
                return _startupFiles;
            }
        }
        internal ProjectWindow ProjectWindow
        {
            get
            {
                return _projectWindow;
            }
        }

        /// <summary>
        /// The history window
        /// </summary>
        private HistoryWindow _histWindow;
        internal HistoryWindow HistoryWindow
        {
            get
            {
                return _histWindow;
            }
        }

        /// <summary>
        /// The warnings window
        /// </summary>
        private WarningWindow _warnWindow;
        internal WarningWindow WarningsWindow
        {
            get
            {
                return _warnWindow;
            }
        }

        /// <summary>
        /// The threads window
        /// </summary>
        private ThreadsWindow _threadsWindow;

        /// <summary>
        /// The options window
        /// </summary>
        private OptionsWindow _optionsWindow;

        /// <summary>
        /// The find box
        /// </summary>
        private FindBox _findBox;

        /// <summary>
        /// The results window
        /// </summary>
        private ResultWindow _resultWindow;
        internal ResultWindow ResultsWindow
        {
            get
            {
                return _resultWindow;
            }
        }

        /// <summary>
        /// The batch window
        /// </summary>
        private BatchWindow _batchWindow;
        
        /// <summary>
        /// The Generic Web Map window
        /// </summary>
        private MapOnlineWindow _mapWindow;
        internal MapOnlineWindow MapWindow
        {
            get
            {
                return _mapWindow;
            }
        }

        /// <summary>
        /// The CAD window
        /// </summary>
        private CadWindow _cadWindow;
        internal CadWindow DrawingWindow
        {
            get
            {
                return _cadWindow;
            }
        }

        /// <summary>
        /// The comparison window
        /// </summary>
        ComparisonWindow _compWindow;
        #endregion main form references

        #region other properties
            
        
        /// <summary>
        /// The page settings
        /// </summary>
        internal PageSettings PageSettings
        {
            set
            {
                _pageSettings = value;
            }
            get
            {
                return _pageSettings;
            }
        }

        /// <summary>
        /// This is null until a page setup is assigned through PageSettings. Printing code has to
        /// cope with that.
        /// </summary>
        private PageSettings _pageSettings;

        /// <summary>
        /// The last file window edited
        /// </summary>
        private FileWindow _lastFileEdited;

        /// <summary>
        /// The last active document
        /// </summary>
        private System.Windows.Forms.Form _lastActiveDocument;

        /// <summary>
        /// The startup files
        /// </summary>
        private string[] _startupFiles;
        
        /// <summary>
        /// The view state (MAXIMIZE/MINIMIZE ...) prior to any minimize (used when switching back and forth to another application)
        /// </summary>
        private FormWindowState _prevWindowState;

        /// <summary>
        /// Active processings
        /// </summary>
        private List<FileProcessor> _processings = new List<FileProcessor>();
        /// <summary>
        /// This returns the live list, not a copy. Callers add and remove FileProcessor entries
        /// directly, and any enumeration must not overlap with such changes.
        /// </summary>
        internal List<FileProcessor> ActiveProcessings
        {
            get
            {
                return _processings;
            }
        }
        /// <summary>
        /// The display settings
        /// </summary>
        private Hashtable _displaySettings = new Hashtable();

        /// <summary>
        /// The display settings archive
        /// </summary>
        internal Hashtable DisplaySettingsArchive
        {
            // The setter swaps the whole table reference. Anyone still holding the previous
            // Hashtable keeps the old contents, and null is not rejected.
            set
            {
                _displaySettings = value;
            }
            get
            {
                return _displaySettings;
            }
        }

        /// <summary>
        /// True if drawing extents should be recalculated
        /// </summary>
        private bool _resetDrawingExtents = true;
        /// <summary>
        /// This starts as true, so the first drawing computes its extents. Setting it to false
        /// keeps the current extents on later redraws until it is set back.
        /// </summary>
        internal bool ResetDrawingExtents
        {
            set
            {
                _resetDrawingExtents = value;
            }
            get
            {
                return _resetDrawingExtents;
            }
        }

        /// <summary>
        /// The memory box for close all operations
        /// </summary>
        internal MemoryBox closeAllMemBox = new MemoryBox();

        /// <summary>
        /// True once the Activated event of the main form has been raised
        /// </summary>
        private bool MainForm_ActivatedRaised;

        #endregion other properties

        #region project data

        /// <summary>
        /// The project data fields have no initializer and stay null until assigned elsewhere in
        /// the class. Readers of ProjectHistory, ProjectMessages and ProjectWindows must allow for
        /// null.
        /// </summary>
        private List<HistoryWindow.HistoryOperation> _projHistory;
        private List<WarningMessage> _projMessages;
        private FileWindowProperties[] _projWindows;
        private bool _projDrawingVisible;
        private DisplaySettings _projDrawingSettings;

        /// <summary>
        /// The list itself is returned, so changes made through it affect the project state held by
        /// the form.
        /// </summary>
        internal List<HistoryWindow.HistoryOperation> ProjectHistory
        {
            get
            {
                return _projHistory;
            }
        }

        internal List<WarningMessage> ProjectMessages
        {
            get
            {
                return _projMessages;
            }
        }

        /// <summary>
        /// The array is returned without copying. Element changes made by a caller are seen by
        /// every other reader.
        /// </summary>
        internal FileWindowProperties[] ProjectWindows
        {
            get
            {
                return _projWindows;
            }
        }

        /// <summary>
        /// This is read-only from outside. It defaults to false until the form assigns it.
        /// </summary>
        internal bool ProjectDrawingVisible
        {
            get
            {
                return _projDrawingVisible;
            }
        }

        /// <summary>
        /// Only the drawing settings can be replaced from outside the form. The other project data
        /// is exposed read-only.
        /// </summary>
        internal DisplaySettings ProjectDrawingSettings
        {
            set
            {
                _projDrawingSettings = value;
            }
            get
            {
                return _projDrawingSettings;
            }
        }

        #endregion

        #endregion

        #region methods

        /// <summary>
        /// Refreshing the UI culture and language
        /// </summary>
        /// <seealso cref="http://www.codeproject.com/csharp/wflanguagedemo.asp"/>					
        public void UpdateUILanguage()
        {
            // this
            UpdateUI(this);

            // Only forms owned by this form are refreshed here. A window that is shown without
            // this form as its owner keeps its old texts until UpdateUI is called on it directly.
            foreach (Form f in this.OwnedForms)
                UpdateUI(f);
			

            // The help file path is fetched again after the texts change, so F1 help follows the
            // newly selected language instead of keeping the file chosen at startup.
            help.HelpNamespace = Program.GetHelpFile();

        }

        /// <summary>
        /// Update UI for specific form
        /// </summary>
        /// <param name="form"></param>
        public static void UpdateUI(Form form)
        {			
            // first control is the Form class: get the first 4 letters of the class name excluding the suffix "Window" or "Box"
            string prefix = form.Name.ToLower().Replace("window", "").Replace("box","").PadRight(4).Substring(0,4).Trim() + "_";
            // The prefix comes from the form's Name, not its type. It is lower-cased, every
            // "window" and "box" is removed, then padded or cut to 4 characters and trimmed.
            // Examples: "ProjectWindow" becomes "project", then "proj_". "FindBox" becomes
            // "find_". "MainForm" becomes "main_". A two-letter name such as "Ab" is padded to "ab
            // ", then trimmed back to "ab_". Renaming a form therefore changes which resource keys
            // it looks up, and two forms whose names share the same first four letters after
            // stripping will share a prefix.
            UpdateUIControl(form, prefix);

            // then loop through the controls inside
            for (int i = form.Controls.Count - 1; i >= 0; i--)
            {
                // Only the form's direct Controls are visited here, from the last index down to
                // the first. Each one gets the same prefix as the form itself.
                UpdateUIControl(form.Controls[i], prefix);
            }            

            // special case for the ProjectWindow, which contains many controls outside the Controls collection
            if (form.Name.CompareTo("ProjectWindow") == 0)
            {
                // The ProjectWindow's context menus are not in its Controls collection, so the
                // loop above never reaches them and they must be passed in explicitly. "proj_" is
                // the same prefix the computation above yields for "ProjectWindow". If that form
                // is renamed, these two can drift apart.
                UpdateUIControl(((ProjectWindow)form).ctxtMnuProject, "proj_");
                UpdateUIControl(((ProjectWindow)form).ctxtMnuFile, "proj_");
                UpdateUIControl(((ProjectWindow)form).ctxtMnuCalc, "proj_");
                UpdateUIControl(((ProjectWindow)form).ctxtMnuAdd, "proj_");
                ((ProjectWindow)form).LoadProjectInTreeView(); // this requires the prefix global variables to be already set...
            }
            // special case for the MapOnlineWindow, which contains a web browser control
            else if (form.Name.CompareTo("MapOnlineWindow") == 0)
            {
                ((MapOnlineWindow)form).ShowMap();
            }
        }	

        /// <summary>
        /// The external changes
        /// </summary>
        private List<string> _externalChanges = new List<string>();

        /// <summary>
        /// The external deletions
        /// </summary>
        private List<string> _externalDeletions = new List<string>();

        #endregion methods

#region main form.designer
        /// <summary>
        /// The designer adds components that need disposing, such as timers and tooltips, to this
        /// container. It stays null if none are created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Main menu strip
        /// </summary>
        private MenuStrip menuStrip;
        private ToolStripSeparator mnuFileSep1;

        /// <summary>
        /// Menu "File"
        /// </summary>
        private ToolStripMenuItem mnuFile;

        /// <summary>
        /// Menu File -> Exit
        /// </summary>
        private ToolStripMenuItem mnuFileExit;

        /// <summary>
        /// Menu "View"
        /// </summary>
        private ToolStripMenuItem mnuView;

        /// <summary>
        /// Menu Window -> Close all
        /// </summary>
        private ToolStripMenuItem mnuWindowCloseAll;
        private ToolTip ToolTip;
        #region file ->...
        #region open
        private ToolStripMenuItem mnuFileOpen;
        #endregion open
        #region close
        private ToolStripMenuItem mnuFileClose;
        private ToolStripSeparator mnuFileSep2;
        #endregion close
        #region save
        private ToolStripMenuItem mnuFileSave;
        #endregion save

        #region exit
        private ToolStripSeparator mnuFileSep3;
        #endregion exit
        #endregion file
        #region project
        #region new
        private ToolStripMenuItem mnuProjectNew;
        #endregion new
        #region open
        private ToolStripMenuItem mnuProjectOpen;
        private ToolStripSeparator mnuProjectSep1;
        #endregion open
        #region close
        private ToolStripMenuItem mnuProjectClose;
        private ToolStripSeparator mnuProjectSep2;
        #endregion close
        #region save as...
        private ToolStripMenuItem mnuProjectSave;
        #endregion save as...
        #endregion project
        #region ?
        private ToolStripMenuItem mnuFileNew;
        private ToolStripMenuItem mnuHelp;
        private ToolStripMenuItem mnuHelpAbout;
        #endregion ?
        /// <summary>
        /// Menu Project -> "Add..." group
        /// </summary>
        private ToolStripMenuItem mnuProjectAdd;

        /// <summary>
        /// Menu Project -> "Add File..."
        /// </summary>
        private ToolStripMenuItem mnuProjectAddFile;

        /// <summary>
        /// Menu Project -> "Add Active File"
        /// </summary>
        private ToolStripMenuItem mnuProjectAddActive;

        /// <summary>
        /// Menu Project -> "Add Opened Files"
        /// </summary>
        private ToolStripMenuItem mnuProjectAddOpened;
        private ToolStripSeparator mnuProjectSep3;

        /// <summary>
        /// Menu "View -> Toolbars"
        /// </summary>
        private ToolStripMenuItem mnuViewToolbars;

        /// <summary>
        /// Menu View -> Toolbars -> Standard
        /// </summary>
        private ToolStripMenuItem mnuViewTbStandard;

        /// <summary>
        /// Menu View -> Toolbars -> Project
        /// </summary>
        private ToolStripMenuItem mnuViewTbProject;

        /// <summary>
        /// Standard toolbar
        /// </summary>
        private ToolStrip tsStandard;

        /// <summary>
        /// Standard toolbar -> New
        /// </summary>
        private ToolStripButton tsStdNew;
        private ToolStripSeparator tsStdSep1;

        /// <summary>
        /// Standard toolbar -> Close
        /// </summary>
        private ToolStripButton tsStdClose;
        private ToolStripSeparator tsStdSep2;

        /// <summary>
        /// Standard toolbar -> Save
        /// </summary>
        private ToolStripButton tsStdSave;

        /// <summary>
        /// Project toolbar
        /// </summary>
        private ToolStrip tsProject;

        /// <summary>
        /// Project toolbar -> New
        /// </summary>
        private ToolStripButton tsProjNew;

        /// <summary>
        /// Project toolbar -> Open
        /// </summary>
        private ToolStripButton tsProjOpen;
        private ToolStripSeparator tsProjSep1;

        /// <summary>
        /// Project toolbar -> Add
        /// </summary>
        private ToolStripDropDownButton tsProjAdd;

        /// <summary>
        /// Project toolbar -> Add -> File
        /// </summary>
        private ToolStripMenuItem tsProjAddFile;

        /// <summary>
        /// Project toolbar -> Add -> Active
        /// </summary>
        private ToolStripMenuItem tsProjAddActive;

        /// <summary>
        /// Project toolbar -> Add -> Opened
        /// </summary>
        private ToolStripMenuItem tsProjAddOpened;
        private ToolStripSeparator tsProjSep2;

        /// <summary>
        /// Project toolbar -> Close
        /// </summary>
        private ToolStripButton tsProjClose;
        private ToolStripSeparator tsProjSep3;

        /// <summary>
        /// Project toolbar -> Save
        /// </summary>
        private ToolStripButton tsProjSave;
        private ToolStripPanel tsPanel;

        /// <summary>
        /// Menu File -> Save as
        /// </summary>
        private ToolStripMenuItem mnuFileSaveAs;

        /// <summary>
        /// Menu View -> Status bar
        /// </summary>
        internal ToolStripMenuItem mnuViewStatus;

        /// <summary>
        /// Grid Edit toolbar separator 1
        /// </summary>
        private ToolStripSeparator tsGridSep1;

        /// <summary>
        /// Grid Edit toolbar -> Undo
        /// </summary>
        internal ToolStripButton tsGridUndo;

        /// <summary>
        /// Grid Edit toolbar -> Redo
        /// </summary>
        internal ToolStripButton tsGridRedo;

        /// <summary>
        /// Grid Edit toolbar -> Insert above
        /// </summary>
        internal ToolStripButton tsGridInsertAbove;

        /// <summary>
        /// Grid Edit toolbar -> Insert below
        /// </summary>
        internal ToolStripButton tsGridInsertBelow;

        /// <summary>
        /// Grid Edit toolbar -> Remove
        /// </summary>
        internal ToolStripButton tsGridRemove;

        /// <summary>
        /// Grid Edit toolbar
        /// </summary>
        private ToolStrip tsGridEdit;

        /// <summary>
        /// Menu Window
        /// </summary>
        internal ToolStripMenuItem mnuWindow;

        /// <summary>
        /// Grid Edit toolbar -> Line Type
        /// </summary>
        internal ToolStripComboBox tsGridLineType;

        /// <summary>
        /// Menu File -> Save all
        /// </summary>
        private ToolStripMenuItem mnuFileSaveAll;
        private ToolStripSeparator tsGridSep2;

        /// <summary>
        /// Grid Edit toolbar -> Sort ascending
        /// </summary>
        internal ToolStripButton tsGridSortAz;

        /// <summary>
        /// Grid Edit toolbar -> Sort descending
        /// </summary>
        internal ToolStripButton tsGridSortZa;

        /// <summary>
        /// Menu Window -> TIle Vertically
        /// </summary>
        private ToolStripMenuItem mnuWindowTileVert;
        private ToolStripSeparator mnuWindowSep1;

        /// <summary>
        /// Menu Window -> "page tabs"
        /// </summary>
        private ToolStripMenuItem mnuWindowTabs;

        /// <summary>
        /// Menu Windows -> Tile Horizontally
        /// </summary>
        private ToolStripMenuItem mnuWindowTileHoriz;

        /// <summary>
        /// Menu View Toolbar -> Edit
        /// </summary>
        private ToolStripMenuItem mnuViewTbGridEdit;

        /// <summary>
        /// Edit menu
        /// </summary>
        private ToolStripMenuItem mnuEdit;
        private ToolStripSeparator mnuEditSep1;
        private ToolStripSeparator mnuEditSep2;

        /// <summary>
        /// Edit menu -> Sort ascending
        /// </summary>
        private ToolStripMenuItem mnuEditSortAz;

        /// <summary>
        /// Edit menu -> Sort descending
        /// </summary>
        private ToolStripMenuItem mnuEditSortZa;

        /// <summary>
        /// Edit menu -> Undo
        /// </summary>
        internal ToolStripMenuItem mnuEditUndo;

        /// <summary>
        /// Edit menu -> Redo
        /// </summary>
        internal ToolStripMenuItem mnuEditRedo;

        /// <summary>
        /// Edit menu -> Insert above
        /// </summary>
        internal ToolStripMenuItem mnuEditInsertAbove;

        /// <summary>
        /// Edit menu -> Insert below
        /// </summary>
        internal ToolStripMenuItem mnuEditInsertBelow;

        /// <summary>
        /// Edit menu -> Remove
        /// </summary>
        internal ToolStripMenuItem mnuEditRemove;

        /// <summary>
        /// Edit menu -> Sort
        /// </summary>
        internal ToolStripMenuItem mnuEditSort;
        private ToolStripSeparator mnuEditSep3;
        private ToolStripSeparator tsGridSep3;

        /// <summary>
        /// Grid Edit toolbar -> Copy
        /// </summary>
        internal ToolStripButton tsGridCopy;

        /// <summary>
        /// Grid Edit toolbar -> Paste
        /// </summary>
        internal ToolStripButton tsGridPaste;

        /// <summary>
        /// Edit menu -> Copy
        /// </summary>
        internal ToolStripMenuItem mnuEditCopy;

        /// <summary>
        /// Edit menu -> Paste
        /// </summary>
        internal ToolStripMenuItem mnuEditPaste;

        #region format menu
        #region adjust
        /// <summary>
        /// Format menu
        /// </summary>
        private ToolStripMenuItem mnuFormat;

        /// <summary>
        /// Format menu -> Auto Adjust All Columns
        /// </summary>
        internal ToolStripMenuItem mnuFormatAdjustAll;

        /// <summary>
        /// Format menu -> Auto Adjust Selected Columns
        /// </summary>
        internal ToolStripMenuItem mnuFormatAdjustSel;
        #endregion adjust
        private ToolStripMenuItem mnuHelpSupport;
        private ToolStripSeparator mnuHelpSep1;
        private ToolStripMenuItem mnuHelpWebsite;
        private ToolStripSeparator mnuHelpSep2;
        private ToolStripMenuItem mnuHelpGeosoft;
        private ToolStripMenuItem mnuHelpOnline;

        /// <summary>
        /// Tools menu
        /// </summary>
        private ToolStripMenuItem mnuTools;
        #endregion format menu

        #region file menu
        private ToolStripSeparator mnuFileSep4;

        /// <summary>
        /// File menu - Convert - > DOS
        /// </summary>
        internal ToolStripMenuItem mnuFileConvertDos;

        /// <summary>
        /// File menu - Convert - UNIX
        /// </summary>
        internal ToolStripMenuItem mnuFileConvertUnix;

        /// <summary>
        /// File menu - Convert - Macintosh
        /// </summary>
        internal ToolStripMenuItem mnuFileConvertMac;
        /// <summary>
        /// The docked project, history, warning, result, map and drawing windows are hosted in this
        /// panel.
        /// </summary>
        internal DockPanel dockPanel;
        private ToolStripSeparator mnuFileSep5;
        #endregion file menu
        #region edit menu
        private ToolStripSeparator mnuEditSep4;

        /// <summary>
        /// Edit menu - Find...
        /// </summary>
        private ToolStripMenuItem mnuEditFind;
        private ToolStripMenuItem mnuEditFindFind;
        private ToolStripSeparator mnuEditFindSep1;
        #endregion edit menu
        /// <summary>
        /// Edit menu -> Find -> Next
        /// </summary>
        internal ToolStripMenuItem mnuEditFindNext;
        /// <summary>
        /// Edit menu -> Find -> Previous
        /// </summary>
        internal ToolStripMenuItem mnuEditFindPrevious;

        #region grid edit
        private ToolStripSeparator tsGridSep4;
        private ToolStripButton tsGridFind;
        #endregion grid edit
// printing

        private ToolStripMenuItem mnuEditGoto;
        private ToolStripButton tsGridGoto;
        private ToolStripMenuItem mnuFilePrint;
        private ToolStripMenuItem mnuFilePrintPreview;
        private ToolStripMenuItem mnuFilePageSetup;
        private ToolStripSeparator mnuFileSep6;

// the print dialog
        internal PrintDialog printDialog;

        /// <summary>
        /// Menu File -> Convert...
        /// </summary>
        internal ToolStripMenuItem mnuFileConvert;

        #region toolbar standard
        private ToolStripSeparator tsStdSep3;
        private ToolStripButton tsStdPrint;
        private ToolStripButton tsStdPreview;
        private ToolStripButton tsStdPageSetup;
        private ToolStripButton tsStdSaveAll;
        #endregion toolbar standard

        /// <summary>
        /// Menu File -> Convert -> Separator
        /// </summary>
        private ToolStripSeparator mnuFileConvertSep1;

        /// <summary>
        /// File menu -> Convert -> LTOP2TAKEOFF
        /// </summary>
        private ToolStripMenuItem mnuFileConvertLtopKoo;

        /// <summary>
        /// File menu -> Convert -> LTOP2MEASURES
        /// </summary>
        private ToolStripMenuItem mnuFileConvertLtopMes;

        #region format menu
        private ToolStripSeparator mnuFormatSep1;

        /// <summary>
        /// Format -> Font ...
        /// </summary>
        private ToolStripMenuItem mnuFormatFontMain;

        /// <summary>
        /// Format -> Headers Font ...
        /// </summary>
        private ToolStripMenuItem mnuFormatFontHeaders;
        #endregion format menu
        #region file menu
        private ToolStripMenuItem mnuFileRecentFiles;
        private ToolStripMenuItem mnuFileRecentProj;
        private ToolStripSeparator mnuFileSep7;
        #endregion file menu

        private ToolStripSeparator mnuToolsSep1;
        private ToolStripMenuItem mnuToolsOptions;

        /// <summary>
        /// Backup timer
        /// </summary>
        internal System.Windows.Forms.Timer tmrBackup;

        /// <summary>
        /// Edit menu -> "Insert/Change line type"
        /// </summary>
        internal ToolStripMenuItem mnuEditInsertLineType;

        /// <summary>
        /// View -> Toolbars -> Separator 1
        /// </summary>
        private ToolStripSeparator mnuViewTbSep1;

        /// <summary>
        /// View -> Toolbars -> Reset View
        /// </summary>
        private ToolStripMenuItem mnuViewTbReset;

        /// <summary>
        /// Edit menu -> Cut
        /// </summary>
        internal ToolStripMenuItem mnuEditCut;

        /// <summary>
        /// Edit toolbar -> Cut button
        /// </summary>
        internal ToolStripButton tsGridCut;

        /// <summary>
        /// Edit menu -> Delete
        /// </summary>
        internal ToolStripMenuItem mnuEditDel;

        /// <summary>
        /// Edit toolbar -> Delete button
        /// </summary>
        internal ToolStripButton tsGridDel;

        #region view menu
        /// <summary>
        /// Menu View -> Project Mgr
        /// </summary>
        internal ToolStripMenuItem mnuViewProject;

        /// <summary>
        /// Menu View -> Map
        /// </summary>
        internal ToolStripMenuItem mnuViewMap;

        /// <summary>
        /// View toolbar
        /// </summary>
        private ToolStrip tsView;
        private ToolStripSeparator tsViewSep1;
        private ToolStripButton tsViewFont;
        private ToolStripSeparator tsViewSep2;
        private ToolStripButton tsViewWinTab;
        private ToolStripButton tsViewWinTileH;
        private ToolStripButton tsViewWinTileV;
        #endregion view menu

        /// <summary>
        /// View toolbar -> Web map
        /// </summary>
        internal ToolStripButton tsViewWebmap;

        /// <summary>
        /// View menu -> Toolbars -> Window
        /// </summary>
        private ToolStripMenuItem mnuViewTbView;

        /// <summary>
        /// Menu Window -> Cascade
        /// </summary>
        private ToolStripMenuItem mnuWindowCascade;
        private ToolStripButton tsViewWinCascade;

        /// <summary>
        /// Menu File - Export...
        /// </summary>
        private ToolStripMenuItem mnuFileExport;

        /// <summary>
        /// Standard toolbar -> Export
        /// </summary>
        private ToolStripButton tsStdExport;
        private ToolStripMenuItem mnuFileConvertLtopEl;
        private ToolStripMenuItem mnuFileConvertLtopEm;
        private ToolStripMenuItem mnuFileConvertLtopEd;
        private ToolStripMenuItem mnuFileConvertLtopEn;

        /// <summary>
        /// Separator before "Update column" on the Edit menu
        /// </summary>
        private ToolStripSeparator mnuEditSep5;

        /// <summary>
        /// Edit menu -> Update column
        /// </summary>
        internal ToolStripMenuItem mnuEditColUpdate;
        private ToolStripSeparator mnuViewSep1;
        private ToolStripSeparator mnuViewSep2;

        /// <summary>
        /// View toolbar -> View Development Plan
        /// </summary>
        internal ToolStripButton tsViewCad;

        /// <summary>
        /// View menu -> View Development Plan
        /// </summary>
        internal ToolStripMenuItem mnuViewCad;

        /// <summary>
        /// Menu Tools -> Batch calculation
        /// </summary>
        private ToolStripMenuItem mnuToolsBatch;

        /// <summary>
        /// Menu File -> Open (readonly)
        /// </summary>
        private ToolStripMenuItem mnuFileOpenReadonly;
        private ToolStripSeparator mnuFileSep8;

        /// <summary>
        /// Menu File -> Mark as read-only
        /// </summary>
        internal ToolStripMenuItem mnuFileReadonly;

        /// <summary>
        /// Menu Edit -> Find/Replace
        /// </summary>
        internal ToolStripMenuItem mnuEditFindReplace;

        /// <summary>
        /// Grid Edit toolbar -> Find/Replace
        /// </summary>
        internal ToolStripButton tsGridReplace;

        /// <summary>
        /// Grid Edit toolbar -> Update column
        /// </summary>
        internal ToolStripButton tsGridColUpdate;

        /// <summary>
        /// Menu File -> Rename
        /// </summary>
        internal ToolStripMenuItem mnuFileRename;

        #region calc toolbar
        /// <summary>
        /// View menu - Toolbars - Calculations
        /// </summary>
        private ToolStripMenuItem mnuViewTbCalc;

        /// <summary>
        /// Calc toolbar 
        /// </summary>
        private ToolStrip tsCalc;
        #endregion calc toolbar

        /// <summary>
        /// View menu - Warnings
        /// </summary>
        internal ToolStripMenuItem mnuViewWarnings;

        /// <summary>
        /// View menu - Batch results
        /// </summary>
        internal ToolStripMenuItem mnuViewResults;
        private ToolStripMenuItem crashToolStripMenuItem;
        private ToolStripSeparator mnuToolsSep2;

        #region calc menu
        internal ToolStripMenuItem mnuEditPasteInsert;
        internal ToolStripButton tsGridPasteInsert;

        /// <summary>
        /// View menu - History
        /// </summary>
        internal ToolStripMenuItem mnuViewHistory;

        /// <summary>
        /// Calculation toolbar - Ims Parameters
        /// </summary>
        private ToolStripButton tsCalcTransint;

        /// <summary>
        /// Help menu - check for update
        /// </summary>
        private ToolStripMenuItem mnuHelpUpdate;

        /// <summary>
        /// File menu - import...
        /// </summary>
        private ToolStripMenuItem mnuFileImport;
        #endregion calc menu
        #region tools menu
        private ToolStripSeparator mnuToolsSep0;

        /// <summary>
        /// Menu Tools - Go to 
        /// </summary>
        private ToolStripMenuItem mnuToolsOpenUrl;

        /// <summary>
        /// Menu Help - About GeoSuite
        /// </summary>
        private ToolStripMenuItem mnuHelpGeosuite;
        #endregion tools menu

        /// <summary>
        /// Menu File - Compare
        /// </summary>
        private ToolStripMenuItem mnuFileCompare;
        private ToolStripSeparator mnuFileSep9;

        /// <summary>
        /// Standard toobar - Compare
        /// </summary>
        private ToolStripSeparator tsStdSep5;
        private ToolStripButton tsStdCompare;
        private ToolStripSeparator mnuWindowSep2;

        /// <summary>
        /// Menu Window - Synchronized Scroll
        /// </summary>
        internal ToolStripMenuItem mnuWindowSyncScroll;
        private ToolStripSeparator tsViewWinSep1;

        /// <summary>
        /// Window Toolbar -Synchronized scroll
        /// </summary>
        internal ToolStripButton tsViewWinSyncScroll;

        /// <summary>
        /// Caclc Menu - Reference Frame Change
        /// </summary>
        private ToolStripMenuItem mnuCalcRefFrame;

        /// <summary>
        /// Menu Calc -> Reframe All
        /// </summary>
        internal ToolStripMenuItem mnuCalcReframe;

        /// <summary>
        /// Calc Menu - Lv03/Lv95
        /// </summary>
        private ToolStripMenuItem mnuCalcTransformation;

        /// <summary>
        /// Calc Menu - Serviceports
        /// </summary>
        private ToolStripMenuItem mnuCalcTransint;

        /// <summary>
        /// Menu Calc -> Compute Grids
        /// </summary>
        private ToolStripMenuItem mnuCalcGrid;
        private ToolStripSplitButton tsStdOpen;
        private ToolStripButton tsStdSaveAs;
        #region toolbar project
        private ToolStripButton tsStdImport;
        #endregion toolbar project
        /// <summary>
        /// Toolbars context menu
        /// </summary>
        private ContextMenuStrip ctxtMnuToolbars;

        /// <summary>
        /// Context Menu - Standard toolbar
        /// </summary>
        private ToolStripMenuItem mnuCtxtTbStandard;

        /// <summary>
        /// Context Menu - View toolbar
        /// </summary>
        private ToolStripMenuItem mnuCtxtTbView;

        /// <summary>
        /// Context Menu - Project toolbar
        /// </summary>
        private ToolStripMenuItem mnuCtxtTbProject;

        /// <summary>
        /// Context Menu - Grid Edit toolbar
        /// </summary>
        private ToolStripMenuItem mnuCtxtTbGridEdit;

        /// <summary>
        /// Context Menu - Calc toolbar
        /// </summary>
        private ToolStripMenuItem mnuCtxtTbCalc;
        private ToolStripSeparator mnuCtxtTbSep0;

        /// <summary>
        /// Context Menu - Reset toolbars
        /// </summary>
        private ToolStripMenuItem mnuCtxtTbReset;

        /// <summary>
        /// Menu help - Manual
        /// </summary>
        private ToolStripMenuItem mnuHelpManual;
        private ToolStripSeparator mnuHelpSep3;

        /// <summary>
        /// Menu Project
        /// </summary>
        internal ToolStripMenuItem mnuProject;

        /// <summary>
        /// Menu Calc
        /// </summary>
        internal ToolStripMenuItem mnuCalc;

        /// <summary>
        /// Menu File - Close all
        /// </summary>
        internal ToolStripMenuItem mnuFileCloseAll;
        #region tools menu
        /// <summary>
        /// Menu Tools - Graphical Options
        /// </summary>
        internal ToolStripMenuItem mnuToolsGraphicalOptions;

        /// <summary>
        /// Menu Calc - Reframe - Interactive ILI rules
        /// </summary>
        private ToolStripMenuItem mnuCalcReframeIliRules;

        /// <summary>
        /// Menu Tools - Open
        /// </summary>
        private ToolStripMenuItem mnuToolsGeoportal;
        #endregion tools menu

        #region edit menu
        /// <summary>
        /// Menu Edit - Remove Line
        /// </summary>
        internal ToolStripMenuItem mnuEditRemoveRowType;
        #endregion edit menu
        
        /// <summary>
        /// Menu Edit - Ltop Group Measurement Types
        /// </summary>
        internal ToolStripMenuItem mnuEditGroupLtopMeasTypes;
        private ToolStripMenuItem mnuHelpLegalBases;
        private ToolStripSeparator mnuHelpSep4;
        private ToolStripMenuItem mnuHelpLegalGeoig;
        private ToolStripMenuItem mnuHelpLegalGeoiv;
        private ToolStripMenuItem mnuHelpLegalGeoivDortavel;
        private ToolStripSeparator mnuHelpLegalSep1;
        private ToolStripMenuItem mnuHelpLegalVav;
        private ToolStripMenuItem mnuHelpLegalTvav;
        private ToolStripSeparator mnuHelpLegalSep2;
        private ToolStripMenuItem mnuHelpLegalOther;
        private ToolStripSeparator mnuToolsSep3;

        /// <summary>
        /// Menu Edit - Generate Grid
        /// </summary>
        private ToolStripMenuItem mnuEditGenerateGrid;
        private ToolStripMenuItem mnuCalcTransintIliRules;
        private ToolStripMenuItem mnuToolsItf;
        private ToolStripMenuItem mnuToolsItfSplit;
        private ToolStripMenuItem mnuToolsItfMerge;
        private ToolStripSeparator mnuCalcTransintSep0;
        private ToolStripMenuItem mnuCalcTransintExport;
        private ToolStripMenuItem mnuHelpChangelog;
        private ToolStripSeparator mnuHelpSep5;
        private ToolStripSplitButton tsCalcReframe;
        private ToolStripMenuItem tsCalcReframeInt;
        private ToolStripMenuItem tsCalcReframeFile;
        private ToolStripMenuItem mnuCalcReframeInteractive;
        private ToolStripButton tsCalcReframeIntFree;
        private ToolStripMenuItem mnuToolsRinex;
        internal ToolStripMenuItem mnuToolsRinexHeaderEdit;

        private ToolStripMenuItem mnuToolsShape;

        private ToolStripMenuItem mnuToolsShapeToKml;

        private ToolStripButton tsCalcLtop;

        private ToolStripMenuItem mnuCalcMeasures;
        private ToolStripMenuItem mnuCalcLtop;

        private ToolStrip tsTools;

        #region tools toolbar
        private ToolStripButton tsToolsRinexHeader;
        private ToolStripButton tsToolsOptions;
        private ToolStripButton tsToolsBatch;
        private ToolStripSeparator tsToolsSep1;
        private ToolStripSeparator tsToolsSep2;
        #endregion tools toolbar
        #region view menu
        private ToolStripMenuItem mnuViewTbTools;
        #endregion view menu
        #region tools menu
        private ToolStripSeparator mnuToolsSep4;
        #endregion tools menu
        #region tools toolbar
        private ToolStripSeparator tsToolsSep3;
        #endregion tools toolbar
        #region tools menu
        internal ToolStripMenuItem mnuToolsCheckFileStruct;
        #endregion tools menu
        #region tools toolbar
        private ToolStripSplitButton tsToolsCheckFile;
        private ToolStripMenuItem tsToolsCheckFileAll;
        private ToolStripMenuItem tsToolsCheckFilePla;
        private ToolStripMenuItem tsToolsCheckFileAlt;
        #endregion tools toolbar
        #region tools menu
        private ToolStripMenuItem mnuToolsCheckFileAll;
        private ToolStripMenuItem mnuToolsCheckFilePla;
        private ToolStripMenuItem mnuToolsCheckFileAlt;
        #region edit menu
        private ToolStripSeparator mnuEditSep6;

        /// <summary>
        /// Menu Edit Query
        /// </summary>
        internal ToolStripMenuItem mnuEditQuery;
        internal ToolStripSeparator mnuEditSep0;

        /// <summary>
        /// Menu Edit - Discard ltop measures
        /// </summary>
        internal ToolStripMenuItem mnuEditLtopMeasDiscard;
        #region calc menu
        private ToolStripMenuItem mnuCalcTopometric;

        /// <summary>
        /// Menu topometric/point on line
        /// </summary>
        private ToolStripMenuItem mnuCalcTopoPointOnLine;

        private ToolStripMenuItem mnuCalcMagnDeclination;
        private ToolStripSeparator mnuProjectSep0;
        private ToolStripMenuItem mnuProjectLocation;
        private ToolStripSeparator tsProjSep0;
        private ToolStripButton tsProjLocation;
        private ToolStripMenuItem mnuProjectSaveAs;
        private ToolStripButton tsProjSaveAs;
        #endregion calc menu
        #endregion edit menu
        #endregion tools menu
        /// <summary>
        /// UpdateUILanguage resets this provider's HelpNamespace whenever the language changes.
        /// </summary>
        private HelpProvider help;
        /// <summary>
        /// Menu Main - Help
        /// </summary>
        private ToolStripMenuItem mnuHelpHelp;
        private ToolStripButton tsCalcLnaus;
        private ToolStripMenuItem mnuCalcLnaus;
        #region query in grid edit toolbar
        internal ToolStripButton tsGridQuery;
        #endregion query in grid edit toolbar
        #endregion main form.designer
    }
}
