/*
 * Keeps the program's per-user preferences in one shared object that the rest of the code reaches
 * through Default. Every property is a thin typed view over the base class's string-keyed indexer.
 * The getter casts whatever object the store holds back to the declared type, and the setter
 * changes the in-memory value only. When the store has no saved value, the base class converts the
 * text of the property's default attribute into that type. Nothing reaches disk until Save runs,
 * which first reassigns each property to itself and then hands over to the base class.
 */
namespace dortavel.geodesy.geosuite.Properties
{
    /// <summary>
    /// The main program's settings, kept per user; changes persist after Save. Program.Main upgrades them
    /// when the version changes.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Built once, when the class is first used. Synchronized marks the instance so the base
        /// class locks around its value access, which lets several threads share it. The cast back
        /// is needed because Synchronized is declared to return the base settings type. Since every
        /// caller goes through this one object, a value set anywhere is seen everywhere, and a
        /// single Save writes them all.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Returns the same object on every call. Constructing another Settings directly would give
        /// a second instance with its own in-memory values, and changes made to one would not show
        /// in the other until saved and reloaded.
        /// </summary>
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Mono writes the values that were not assigned as empty text, which reads back as an empty
        /// language; each value is assigned before saving, so all are written.
        /// </summary>
        public override void Save()
        {
            // Reading each entry first loads its stored value or its converted default. Writing it
            // back goes through the indexer's setter, so the base class raises SettingChanging and
            // then PropertyChanged once per property, even though no value differs. A handler on
            // those events therefore runs for every setting on each Save. A handler that cancels
            // SettingChanging stops that one property from being reassigned.
            foreach (global::System.Configuration.SettingsProperty property in Properties) this[property.Name] = this[property.Name];
            // The base class saves only after every value has been reassigned. It raises
            // SettingsSaving first, then writes through the settings provider into the current
            // user's own store, since every property here is user-scoped.
            base.Save();
        }

        /// <summary>
        /// Defaults to empty text, so a store that has never held a version reads back as an empty
        /// string rather than null. The string key passed to the indexer must match the property
        /// name exactly, or the base class throws SettingsPropertyNotFoundException.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ApplicationVersion
        {
            get
            {
                // The cast from object to string also accepts null, so if null is ever assigned,
                // this returns null instead of throwing.
                return ((string)(this["ApplicationVersion"]));
            }
            set
            {
                // Assigning changes only the in-memory copy; the new version is lost unless Save
                // is called afterwards.
                this["ApplicationVersion"] = value;
            }
        }

        /// <summary>
        /// Stored as a boxed int, and the default text is converted to 0. The getter unboxes it,
        /// which works only while the stored object really is an int.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int BackupAuto
        {
            get
            {
                // Unboxing needs the exact type: a stored long or a null would make this cast
                // throw, not convert.
                return ((int)(this["BackupAuto"]));
            }
            set
            {
                this["BackupAuto"] = value;
            }
        }

        /// <summary>
        /// Defaults to empty text rather than null, so a check for an unset directory has to test
        /// for an empty string.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BackupDir
        {
            get
            {
                return ((string)(this["BackupDir"]));
            }
            set
            {
                this["BackupDir"] = value;
            }
        }

        /// <summary>
        /// Boolean defaults are kept as the text True or False and turned into a bool by the base
        /// class when no saved value exists. This one starts off.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BackupFiles
        {
            get
            {
                return ((bool)(this["BackupFiles"]));
            }
            set
            {
                this["BackupFiles"] = value;
            }
        }

        /// <summary>
        /// Starts off. Like every user-scoped setting here, each user account keeps its own value,
        /// and the setter is allowed at run time.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BackupVersions
        {
            get
            {
                return ((bool)(this["BackupVersions"]));
            }
            set
            {
                this["BackupVersions"] = value;
            }
        }

        /// <summary>
        /// Defaults to 3. Nothing in this class checks the range, so a negative or very large
        /// number is stored and returned exactly as given.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int BatchDxfDecimals
        {
            get
            {
                return ((int)(this["BatchDxfDecimals"]));
            }
            set
            {
                this["BatchDxfDecimals"] = value;
            }
        }

        /// <summary>
        /// Starts off. The name is used as it stands both as the property and as the key in the
        /// store.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BatchDxfIgnore0
        {
            get
            {
                return ((bool)(this["BatchDxfIgnore0"]));
            }
            set
            {
                this["BatchDxfIgnore0"] = value;
            }
        }

        /// <summary>
        /// DebuggerNonUserCode makes a debugger with Just My Code enabled step over these
        /// accessors. To watch changes, a SettingChanging or PropertyChanged handler is the place
        /// to break.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BatchDxfIgnoreExt
        {
            get
            {
                return ((bool)(this["BatchDxfIgnoreExt"]));
            }
            set
            {
                this["BatchDxfIgnoreExt"] = value;
            }
        }

        /// <summary>
        /// Starts off; its value is independent of the ILI setting with the same suffix further
        /// down.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BatchDxfIgnoreNotSwiss
        {
            get
            {
                return ((bool)(this["BatchDxfIgnoreNotSwiss"]));
            }
            set
            {
                this["BatchDxfIgnoreNotSwiss"] = value;
            }
        }

        /// <summary>
        /// Starts off. Setting it to true has no effect on other settings here, since no property
        /// reads another.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BatchDxfRemoveUcs
        {
            get
            {
                return ((bool)(this["BatchDxfRemoveUcs"]));
            }
            set
            {
                this["BatchDxfRemoveUcs"] = value;
            }
        }

        /// <summary>
        /// Defaults to 1, not 0, so a fresh store does not read as the first choice of a zero-based
        /// list.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int BatchFileFilter
        {
            get
            {
                // The boxed int is returned as is; there is no check that it lies within any list
                // of filters.
                return ((int)(this["BatchFileFilter"]));
            }
            set
            {
                this["BatchFileFilter"] = value;
            }
        }

        /// <summary>
        /// Empty text by default; a path is stored verbatim, without normalisation or a check that
        /// the file exists.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BatchIliFile
        {
            get
            {
                return ((string)(this["BatchIliFile"]));
            }
            set
            {
                this["BatchIliFile"] = value;
            }
        }

        /// <summary>
        /// Starts off and is kept apart from the file path above; clearing the path does not reset
        /// this flag.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BatchIliFileUseRules
        {
            get
            {
                return ((bool)(this["BatchIliFileUseRules"]));
            }
            set
            {
                this["BatchIliFileUseRules"] = value;
            }
        }

        /// <summary>
        /// Starts off, with its own stored value separate from the DXF flag of the same kind.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BatchIliIgnoreNotSwiss
        {
            get
            {
                return ((bool)(this["BatchIliIgnoreNotSwiss"]));
            }
            set
            {
                this["BatchIliIgnoreNotSwiss"] = value;
            }
        }

        /// <summary>
        /// One of the few batch flags that starts on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool BatchIliInput
        {
            get
            {
                return ((bool)(this["BatchIliInput"]));
            }
            set
            {
                this["BatchIliInput"] = value;
            }
        }

        /// <summary>
        /// Starts off, while the related input flag above starts on, so a fresh store has input set
        /// and output not.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BatchIliOutput
        {
            get
            {
                return ((bool)(this["BatchIliOutput"]));
            }
            set
            {
                this["BatchIliOutput"] = value;
            }
        }

        /// <summary>
        /// Starts off; true only after the user or code assigns it and Save writes it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BatchIliUpdateName
        {
            get
            {
                return ((bool)(this["BatchIliUpdateName"]));
            }
            set
            {
                this["BatchIliUpdateName"] = value;
            }
        }

        /// <summary>
        /// Empty by default; like the other path strings, it is held as plain text with no check.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BatchOneModelFile
        {
            get
            {
                return ((string)(this["BatchOneModelFile"]));
            }
            set
            {
                this["BatchOneModelFile"] = value;
            }
        }

        /// <summary>
        /// Starts on, matching the ILI input flag's default.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool BatchOneModelInput
        {
            get
            {
                return ((bool)(this["BatchOneModelInput"]));
            }
            set
            {
                this["BatchOneModelInput"] = value;
            }
        }

        /// <summary>
        /// Empty by default, so a fresh store has no folder set and any use must handle the empty
        /// string.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BatchSaveFolder
        {
            get
            {
                return ((string)(this["BatchSaveFolder"]));
            }
            set
            {
                this["BatchSaveFolder"] = value;
            }
        }

        /// <summary>
        /// Starts off.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BatchSaveLog
        {
            get
            {
                return ((bool)(this["BatchSaveLog"]));
            }
            set
            {
                this["BatchSaveLog"] = value;
            }
        }

        /// <summary>
        /// Empty by default; an empty suffix is a valid stored value and is returned as an empty
        /// string, never null, unless null is assigned.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BatchSaveSuffix
        {
            get
            {
                return ((string)(this["BatchSaveSuffix"]));
            }
            set
            {
                this["BatchSaveSuffix"] = value;
            }
        }

        /// <summary>
        /// Its default is -1, so unlike most counters here it starts below zero. Code that treats
        /// it as an index must allow for that.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int BatchSaveType
        {
            get
            {
                return ((int)(this["BatchSaveType"]));
            }
            set
            {
                this["BatchSaveType"] = value;
            }
        }

        /// <summary>
        /// Starts off; the flag only holds a value and does nothing by itself.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BatchShutdown
        {
            get
            {
                return ((bool)(this["BatchShutdown"]));
            }
            set
            {
                this["BatchShutdown"] = value;
            }
        }

        /// <summary>
        /// No default attribute is given, so the base class has nothing to convert, and the value
        /// stays null until a collection is assigned. Callers must test for null before use.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection CalcResultsColWith
        {
            get
            {
                // Returns the stored collection itself, not a copy, so adding to it changes the
                // shared object at once. Because Save reassigns every property, changes made in
                // place are written along with the rest.
                return ((global::System.Collections.Specialized.StringCollection)(this["CalcResultsColWith"]));
            }
            set
            {
                this["CalcResultsColWith"] = value;
            }
        }

        /// <summary>
        /// The Size converter parses the default text into a width and a height of 0 each. A fresh
        /// store therefore yields an empty size, not a usable window size.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size ComparisonWindowSize
        {
            get
            {
                // Size is a struct, so this unboxes a copy. Changing Width on the result does not
                // change the stored value; a new Size has to be assigned through the setter.
                return ((global::System.Drawing.Size)(this["ComparisonWindowSize"]));
            }
            set
            {
                this["ComparisonWindowSize"] = value;
            }
        }

        /// <summary>
        /// Starts on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DetectCalcInputChange
        {
            get
            {
                return ((bool)(this["DetectCalcInputChange"]));
            }
            set
            {
                this["DetectCalcInputChange"] = value;
            }
        }

        /// <summary>
        /// Starts on, separate from the calculation-input flag above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DetectExtFileChange
        {
            get
            {
                return ((bool)(this["DetectExtFileChange"]));
            }
            set
            {
                this["DetectExtFileChange"] = value;
            }
        }

        /// <summary>
        /// Empty by default; the directory is stored as given, with no check that it still exists
        /// on a later start.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DirOpenSave
        {
            get
            {
                return ((string)(this["DirOpenSave"]));
            }
            set
            {
                this["DirOpenSave"] = value;
            }
        }

        /// <summary>
        /// Defaults to 400, the largest of the dock sizes here. Like the others, it is an unchecked
        /// int.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public int DockCadSize
        {
            get
            {
                return ((int)(this["DockCadSize"]));
            }
            set
            {
                this["DockCadSize"] = value;
            }
        }

        /// <summary>
        /// Starts on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DockHistoryVisible
        {
            get
            {
                return ((bool)(this["DockHistoryVisible"]));
            }
            set
            {
                this["DockHistoryVisible"] = value;
            }
        }

        /// <summary>
        /// Defaults to 250. A negative or zero value is accepted and stored without complaint.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("250")]
        public int DockMapSize
        {
            get
            {
                return ((int)(this["DockMapSize"]));
            }
            set
            {
                this["DockMapSize"] = value;
            }
        }

        /// <summary>
        /// Starts off, the only dock visibility flag in this class that defaults to hidden.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DockMapVisible
        {
            get
            {
                return ((bool)(this["DockMapVisible"]));
            }
            set
            {
                this["DockMapVisible"] = value;
            }
        }

        /// <summary>
        /// Defaults to 250, the same as the map size above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("250")]
        public int DockProjectSize
        {
            get
            {
                return ((int)(this["DockProjectSize"]));
            }
            set
            {
                this["DockProjectSize"] = value;
            }
        }

        /// <summary>
        /// Starts on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DockProjectVisible
        {
            get
            {
                return ((bool)(this["DockProjectVisible"]));
            }
            set
            {
                this["DockProjectVisible"] = value;
            }
        }

        /// <summary>
        /// Starts on. No size setting is declared for this pane.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DockResultsVisible
        {
            get
            {
                return ((bool)(this["DockResultsVisible"]));
            }
            set
            {
                this["DockResultsVisible"] = value;
            }
        }

        /// <summary>
        /// Starts on. No size setting is declared for this pane either.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DockStatusVisible
        {
            get
            {
                return ((bool)(this["DockStatusVisible"]));
            }
            set
            {
                this["DockStatusVisible"] = value;
            }
        }

        /// <summary>
        /// Defaults to 150.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("150")]
        public int DockWarningsSize
        {
            get
            {
                return ((int)(this["DockWarningsSize"]));
            }
            set
            {
                this["DockWarningsSize"] = value;
            }
        }

        /// <summary>
        /// Starts on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DockWarningsVisible
        {
            get
            {
                return ((bool)(this["DockWarningsVisible"]));
            }
            set
            {
                this["DockWarningsVisible"] = value;
            }
        }

        /// <summary>
        /// Starts on. The property belongs to this settings class only and is not tied to any
        /// control's member of the same name.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DragDrop
        {
            get
            {
                return ((bool)(this["DragDrop"]));
            }
            set
            {
                this["DragDrop"] = value;
            }
        }

        /// <summary>
        /// Starts off.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DrawCalcSettings
        {
            get
            {
                return ((bool)(this["DrawCalcSettings"]));
            }
            set
            {
                this["DrawCalcSettings"] = value;
            }
        }

        /// <summary>
        /// Defaults to 1, the same starting value as the batch file filter but stored under its own
        /// key.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int ExportFilter
        {
            get
            {
                return ((int)(this["ExportFilter"]));
            }
            set
            {
                this["ExportFilter"] = value;
            }
        }

        /// <summary>
        /// The default text Document is converted to DockState.Document by enum parsing. DockState
        /// comes from the docking library, so reading or converting this setting needs that
        /// library's assembly.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Document")]
        public global::WeifenLuo.WinFormsUI.Docking.DockState GraphicalViewDock
        {
            get
            {
                // The cast unboxes to the enum. A stored number with no matching member still
                // unboxes and comes back as that number.
                return ((global::WeifenLuo.WinFormsUI.Docking.DockState)(this["GraphicalViewDock"]));
            }
            set
            {
                this["GraphicalViewDock"] = value;
            }
        }

        /// <summary>
        /// Starts off.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GraphicalViewRestore
        {
            get
            {
                return ((bool)(this["GraphicalViewRestore"]));
            }
            set
            {
                this["GraphicalViewRestore"] = value;
            }
        }

        /// <summary>
        /// No default attribute, so this reads as null until a collection is assigned. The name is
        /// the key in the store, and any rename drops saved values.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection HistoryColWith
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["HistoryColWith"]));
            }
            set
            {
                this["HistoryColWith"] = value;
            }
        }

        /// <summary>
        /// Defaults to 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int HistoryDisplayMode
        {
            get
            {
                return ((int)(this["HistoryDisplayMode"]));
            }
            set
            {
                this["HistoryDisplayMode"] = value;
            }
        }

        /// <summary>
        /// Empty text by default. The string is held as given, with no check that it names anything
        /// on disk.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HtmlBrowser
        {
            get
            {
                return ((string)(this["HtmlBrowser"]));
            }
            set
            {
                this["HtmlBrowser"] = value;
            }
        }

        /// <summary>
        /// Defaults to 0, and nothing here limits which ints are accepted.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int HtmlViewer
        {
            get
            {
                return ((int)(this["HtmlViewer"]));
            }
            set
            {
                this["HtmlViewer"] = value;
            }
        }

        /// <summary>
        /// The default is the text auto. That default applies only when no value is stored at all,
        /// so a saved empty string comes back empty rather than auto.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("auto")]
        public string Language
        {
            get
            {
                return ((string)(this["Language"]));
            }
            set
            {
                this["Language"] = value;
            }
        }

        /// <summary>
        /// Also defaults to auto but is stored separately, so changing Language leaves this value
        /// as it was.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("auto")]
        public string LanguageHelp
        {
            get
            {
                return ((string)(this["LanguageHelp"]));
            }
            set
            {
                this["LanguageHelp"] = value;
            }
        }

        /// <summary>
        /// No default, so null until assigned, like the other collection settings here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection LastColumnUpdates
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["LastColumnUpdates"]));
            }
            set
            {
                this["LastColumnUpdates"] = value;
            }
        }

        /// <summary>
        /// Defaults to 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int LastImportFormat
        {
            get
            {
                return ((int)(this["LastImportFormat"]));
            }
            set
            {
                this["LastImportFormat"] = value;
            }
        }

        /// <summary>
        /// The default text 1 becomes the float 1.0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public float LastKmlVectorScale
        {
            get
            {
                // The getter unboxes to float exactly. The setter only takes a float, but a double
                // or int placed through the indexer would make this cast throw
                // InvalidCastException.
                return ((float)(this["LastKmlVectorScale"]));
            }
            set
            {
                this["LastKmlVectorScale"] = value;
            }
        }

        /// <summary>
        /// Defaults to -1, below any zero-based position, the same as the batch save type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int LastOpenFilter
        {
            get
            {
                return ((int)(this["LastOpenFilter"]));
            }
            set
            {
                this["LastOpenFilter"] = value;
            }
        }

        /// <summary>
        /// Empty by default.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastQueryLineType
        {
            get
            {
                return ((string)(this["LastQueryLineType"]));
            }
            set
            {
                this["LastQueryLineType"] = value;
            }
        }

        /// <summary>
        /// Empty by default. The text is kept exactly as assigned, including any spaces.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastQuerySelect
        {
            get
            {
                return ((string)(this["LastQuerySelect"]));
            }
            set
            {
                this["LastQuerySelect"] = value;
            }
        }

        /// <summary>
        /// Empty by default, a plain string with no parsing in this class.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastQuestUpdate
        {
            get
            {
                return ((string)(this["LastQuestUpdate"]));
            }
            set
            {
                this["LastQuestUpdate"] = value;
            }
        }

        /// <summary>
        /// Defaults to 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastReframeMode
        {
            get
            {
                return ((int)(this["LastReframeMode"]));
            }
            set
            {
                this["LastReframeMode"] = value;
            }
        }

        /// <summary>
        /// No default, so null until assigned. Being a mutable collection, it is shared with every
        /// caller that reads it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection LastSession
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["LastSession"]));
            }
            set
            {
                this["LastSession"] = value;
            }
        }

        /// <summary>
        /// Defaults to a bare scheme prefix rather than empty text, so a test for an empty string
        /// does not detect that no address was ever entered.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://")]
        public string LastUrl
        {
            get
            {
                return ((string)(this["LastUrl"]));
            }
            set
            {
                this["LastUrl"] = value;
            }
        }

        /// <summary>
        /// Starts off.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OpenOnlyKnownFormats
        {
            get
            {
                return ((bool)(this["OpenOnlyKnownFormats"]));
            }
            set
            {
                this["OpenOnlyKnownFormats"] = value;
            }
        }

        /// <summary>
        /// The Font converter parses the default text into the named family at 9 points.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Courier New, 9pt")]
        public global::System.Drawing.Font PrintFont
        {
            get
            {
                // Returns the stored Font object itself. Font is IDisposable, and disposing the
                // returned instance would leave the shared setting holding a disposed font for
                // every later read.
                return ((global::System.Drawing.Font)(this["PrintFont"]));
            }
            set
            {
                this["PrintFont"] = value;
            }
        }

        /// <summary>
        /// Held as a plain string whose default is a token of this form. This class neither
        /// validates nor interprets it, and any other text is stored as given.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#Option4")]
        public string PrintFooterCenter
        {
            get
            {
                return ((string)(this["PrintFooterCenter"]));
            }
            set
            {
                this["PrintFooterCenter"] = value;
            }
        }

        /// <summary>
        /// Same token form as the other header and footer strings, with its own default.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#Option0")]
        public string PrintFooterLeft
        {
            get
            {
                return ((string)(this["PrintFooterLeft"]));
            }
            set
            {
                this["PrintFooterLeft"] = value;
            }
        }

        /// <summary>
        /// Same default token as the left footer, but under its own key, so the two can differ once
        /// changed.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#Option0")]
        public string PrintFooterRight
        {
            get
            {
                return ((string)(this["PrintFooterRight"]));
            }
            set
            {
                this["PrintFooterRight"] = value;
            }
        }

        /// <summary>
        /// Shares its default token with the left and right footers.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#Option0")]
        public string PrintHeaderCenter
        {
            get
            {
                return ((string)(this["PrintHeaderCenter"]));
            }
            set
            {
                this["PrintHeaderCenter"] = value;
            }
        }

        /// <summary>
        /// The Font converter parses the default text into the named family at 8 points. As with
        /// the print font, the returned object is the shared instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Arial, 8pt")]
        public global::System.Drawing.Font PrintHeaderFont
        {
            get
            {
                return ((global::System.Drawing.Font)(this["PrintHeaderFont"]));
            }
            set
            {
                this["PrintHeaderFont"] = value;
            }
        }

        /// <summary>
        /// A header string with its own default token, kept as text only.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#Option1")]
        public string PrintHeaderLeft
        {
            get
            {
                return ((string)(this["PrintHeaderLeft"]));
            }
            set
            {
                this["PrintHeaderLeft"] = value;
            }
        }

        /// <summary>
        /// A header string with its own default token, stored the same way as the others.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#Option3")]
        public string PrintHeaderRight
        {
            get
            {
                return ((string)(this["PrintHeaderRight"]));
            }
            set
            {
                this["PrintHeaderRight"] = value;
            }
        }

        /// <summary>
        /// Starts off.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PrintLandscape
        {
            get
            {
                return ((bool)(this["PrintLandscape"]));
            }
            set
            {
                this["PrintLandscape"] = value;
            }
        }

        /// <summary>
        /// Starts off.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PrintLineNum
        {
            get
            {
                return ((bool)(this["PrintLineNum"]));
            }
            set
            {
                this["PrintLineNum"] = value;
            }
        }

        /// <summary>
        /// Defaults to 15, the same as the other three margins. Each margin is stored and changed
        /// on its own.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int PrintMarginBottom
        {
            get
            {
                return ((int)(this["PrintMarginBottom"]));
            }
            set
            {
                this["PrintMarginBottom"] = value;
            }
        }

        /// <summary>
        /// Defaults to 15.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int PrintMarginLeft
        {
            get
            {
                return ((int)(this["PrintMarginLeft"]));
            }
            set
            {
                this["PrintMarginLeft"] = value;
            }
        }

        /// <summary>
        /// Defaults to 15.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int PrintMarginRight
        {
            get
            {
                return ((int)(this["PrintMarginRight"]));
            }
            set
            {
                this["PrintMarginRight"] = value;
            }
        }

        /// <summary>
        /// Defaults to 15. No check keeps the four margins consistent with one another or with any
        /// page size.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int PrintMarginTop
        {
            get
            {
                return ((int)(this["PrintMarginTop"]));
            }
            set
            {
                this["PrintMarginTop"] = value;
            }
        }

        /// <summary>
        /// Defaults to 1. A zero or negative value is accepted, since no property here validates
        /// its input.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int PrintPagesPerSheet
        {
            get
            {
                return ((int)(this["PrintPagesPerSheet"]));
            }
            set
            {
                this["PrintPagesPerSheet"] = value;
            }
        }

        /// <summary>
        /// Defaults to 100, an int, so fractional scales cannot be held.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int PrintScale
        {
            get
            {
                return ((int)(this["PrintScale"]));
            }
            set
            {
                this["PrintScale"] = value;
            }
        }

        /// <summary>
        /// Starts off.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ProjectArchiveFiles
        {
            get
            {
                return ((bool)(this["ProjectArchiveFiles"]));
            }
            set
            {
                this["ProjectArchiveFiles"] = value;
            }
        }

        /// <summary>
        /// Starts on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ProjectAutoAddFiles
        {
            get
            {
                return ((bool)(this["ProjectAutoAddFiles"]));
            }
            set
            {
                this["ProjectAutoAddFiles"] = value;
            }
        }

        /// <summary>
        /// Starts off.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ProjectAutoNew
        {
            get
            {
                return ((bool)(this["ProjectAutoNew"]));
            }
            set
            {
                this["ProjectAutoNew"] = value;
            }
        }

        /// <summary>
        /// Starts on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ProjectAutoRestore
        {
            get
            {
                return ((bool)(this["ProjectAutoRestore"]));
            }
            set
            {
                this["ProjectAutoRestore"] = value;
            }
        }

        /// <summary>
        /// Starts on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ProjectImportConfirm
        {
            get
            {
                return ((bool)(this["ProjectImportConfirm"]));
            }
            set
            {
                this["ProjectImportConfirm"] = value;
            }
        }

        /// <summary>
        /// No default, so null until assigned. This class does not limit its length or remove
        /// duplicates.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection RecentFiles
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["RecentFiles"]));
            }
            set
            {
                this["RecentFiles"] = value;
            }
        }

        /// <summary>
        /// No default, so null until assigned. The class neither caps its length nor removes
        /// duplicate entries.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection RecentProjects
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["RecentProjects"]));
            }
            set
            {
                this["RecentProjects"] = value;
            }
        }

        /// <summary>
        /// The spelling differs from the other column settings, which end in ColWith. The exact
        /// name is the stored key, so renaming either form loses values saved under the old one.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection ResultsColWidth
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["ResultsColWidth"]));
            }
            set
            {
                this["ResultsColWidth"] = value;
            }
        }

        /// <summary>
        /// Starts on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SaveSession
        {
            get
            {
                return ((bool)(this["SaveSession"]));
            }
            set
            {
                this["SaveSession"] = value;
            }
        }

        /// <summary>
        /// No default, so null until assigned.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection ToolStrips
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["ToolStrips"]));
            }
            set
            {
                this["ToolStrips"] = value;
            }
        }

        /// <summary>
        /// Starts on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpdateAutoCheck
        {
            get
            {
                return ((bool)(this["UpdateAutoCheck"]));
            }
            set
            {
                this["UpdateAutoCheck"] = value;
            }
        }

        /// <summary>
        /// The DateTime converter parses the default text into a fixed past day at midnight, so a
        /// fresh store always holds a time earlier than the present.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime UpdateLastCheck
        {
            get
            {
                // DateTime is a struct, so this unboxes a copy. A new time has to be assigned
                // through the setter to change the stored value.
                return ((global::System.DateTime)(this["UpdateLastCheck"]));
            }
            set
            {
                this["UpdateLastCheck"] = value;
            }
        }

        /// <summary>
        /// No default, so null until assigned, like the history and results column collections.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection WarningsColWith
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["WarningsColWith"]));
            }
            set
            {
                this["WarningsColWith"] = value;
            }
        }

        /// <summary>
        /// Defaults to 0, matching the history display mode's default but stored separately.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int WarningsDisplayMode
        {
            get
            {
                return ((int)(this["WarningsDisplayMode"]));
            }
            set
            {
                this["WarningsDisplayMode"] = value;
            }
        }

        /// <summary>
        /// Defaults to 100. As an unchecked int, it accepts values below zero or above 100 as well.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int WebmapBgOpacity
        {
            get
            {
                return ((int)(this["WebmapBgOpacity"]));
            }
            set
            {
                this["WebmapBgOpacity"] = value;
            }
        }
    }
}
