/*
 * Gives the file editor typed access to its per-user settings through the ApplicationSettingsBase
 * store. One shared, synchronized instance serves the whole program, and each property reads and
 * writes the store's entry under the same name as the property. The attributes on each property
 * give its scope and its default, which is a string that the setting's type converts when it is
 * first read. Assigned values last only for the current run unless Save is called on the shared
 * instance.
 */
namespace dortavel.geodesy.fileeditor.Properties
{
    /// <summary>
    /// The file editor's user settings: the folders of the format templates, the instrument list
    /// and temporary files (empty: the program's defaults), the grid fonts, the line terminator
    /// at save (OsHandling: 0 as read, 1 CR LF, 2 LF, 3 CR) and the last choices of its dialogs.
    /// </summary>
    [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized returns a SettingsBase wrapper, so the cast is needed to get the typed
        /// properties back. The field is set once, when the class is first used, and is never
        /// replaced.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Every caller gets this same object, so a value assigned in one dialog is seen at once by
        /// every other part of the editor.
        /// </summary>
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// The string key must match the property name exactly. ApplicationSettingsBase finds
        /// settings by name, so renaming only one of the two makes the indexer throw
        /// SettingsPropertyNotFoundException.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DirFormats
        {
            get
            {
                return ((string)(this["DirFormats"]));
            }
            set
            {
                this["DirFormats"] = value;
            }
        }

        /// <summary>
        /// Like the other folder settings, the default is an empty string rather than null, so the
        /// getter returns "" until a folder is chosen.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DirInstruments
        {
            get
            {
                return ((string)(this["DirInstruments"]));
            }
            set
            {
                this["DirInstruments"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DirTemp
        {
            get
            {
                return ((string)(this["DirTemp"]));
            }
            set
            {
                this["DirTemp"] = value;
            }
        }

        /// <summary>
        /// The default "Courier New, 9pt" is converted to a Font by the Font type converter the
        /// first time it is read. The getter only casts the already converted object.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Courier New, 9pt")]
        public global::System.Drawing.Font FormatFontMain
        {
            get
            {
                return ((global::System.Drawing.Font)(this["FormatFontMain"]));
            }
            set
            {
                this["FormatFontMain"] = value;
            }
        }

        /// <summary>
        /// This is the same font family as the main font, at a smaller size by default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Courier New, 7pt")]
        public global::System.Drawing.Font FormatFontSmall
        {
            get
            {
                return ((global::System.Drawing.Font)(this["FormatFontSmall"]));
            }
            set
            {
                this["FormatFontSmall"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Microsoft Sans Serif, 8.25pt")]
        public global::System.Drawing.Font FormatFontColHeader
        {
            get
            {
                return ((global::System.Drawing.Font)(this["FormatFontColHeader"]));
            }
            set
            {
                this["FormatFontColHeader"] = value;
            }
        }

        /// <summary>
        /// The cast to int works because the setting's declared type is int. The default text "0"
        /// is converted once, and every later read returns the stored int.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int OsHandling
        {
            get
            {
                return ((int)(this["OsHandling"]));
            }
            set
            {
                this["OsHandling"] = value;
            }
        }

        /// <summary>
        /// No DefaultSettingValue is given, so this collection reads as null until a value is
        /// assigned. Callers must check for null before enumerating it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection LastExcelImportSettings
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["LastExcelImportSettings"]));
            }
            set
            {
                this["LastExcelImportSettings"] = value;
            }
        }

        /// <summary>
        /// The default is 0, which is the value callers get until one is stored.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastGsiKooImportCoord
        {
            get
            {
                return ((int)(this["LastGsiKooImportCoord"]));
            }
            set
            {
                this["LastGsiKooImportCoord"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastGsiMesImportCoord
        {
            get
            {
                return ((int)(this["LastGsiMesImportCoord"]));
            }
            set
            {
                this["LastGsiMesImportCoord"] = value;
            }
        }

        /// <summary>
        /// Unlike the int settings, this one is stored as a double. Its default text "-1" is
        /// converted to -1.0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public double LastKmlVectorScale
        {
            get
            {
                return ((double)(this["LastKmlVectorScale"]));
            }
            set
            {
                this["LastKmlVectorScale"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastLtopMeasGroupComment
        {
            get
            {
                return ((int)(this["LastLtopMeasGroupComment"]));
            }
            set
            {
                this["LastLtopMeasGroupComment"] = value;
            }
        }

        /// <summary>
        /// This setting also has no default, so it is null until the first assignment, just like
        /// LastExcelImportSettings.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection LastPctriExportGroups
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["LastPctriExportGroups"]));
            }
            set
            {
                this["LastPctriExportGroups"] = value;
            }
        }

        /// <summary>
        /// This int setting defaults to 0, like the other remembered export choices.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastPctriExportMeasures
        {
            get
            {
                return ((int)(this["LastPctriExportMeasures"]));
            }
            set
            {
                this["LastPctriExportMeasures"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastPctriExportValues
        {
            get
            {
                return ((int)(this["LastPctriExportValues"]));
            }
            set
            {
                this["LastPctriExportValues"] = value;
            }
        }

        /// <summary>
        /// The default is an empty string, so a reader gets "" and not null before anything is
        /// saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastRinexRunBy
        {
            get
            {
                return ((string)(this["LastRinexRunBy"]));
            }
            set
            {
                this["LastRinexRunBy"] = value;
            }
        }

        /// <summary>
        /// The default text "False" is converted to a bool, so this setting is off until the user
        /// turns it on.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RinexEditNext
        {
            get
            {
                return ((bool)(this["RinexEditNext"]));
            }
            set
            {
                this["RinexEditNext"] = value;
            }
        }

        /// <summary>
        /// This one defaults to true, because its default text is "True". It is the only bool
        /// setting here that starts switched on.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool RinexSaveBackup
        {
            get
            {
                return ((bool)(this["RinexSaveBackup"]));
            }
            set
            {
                this["RinexSaveBackup"] = value;
            }
        }
    }
}
