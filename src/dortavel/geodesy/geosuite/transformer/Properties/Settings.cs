/*
 * Holds the per-user options the transformer modules read, built on ApplicationSettingsBase. One
 * synchronized instance is reached through Default, and each property reads or writes its value by
 * string key through the base indexer. Values live in memory until Save is called on the instance,
 * which writes them to the user's configuration. Transformer reads the report company texts from
 * here through GetCustomerText.
 */
namespace dortavel.geodesy.geosuite.transformer.Properties
{
    /// <summary>
    /// Settings shared by the transformer modules, kept per user; changes persist after Save.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes of its values are serialized
        /// across threads; the cast back to Settings works because the wrapper is returned as
        /// ApplicationSettingsBase.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Code should go through this one instance so that every module sees the same in-memory
        /// values and a single Save persists them; another new Settings would hold its own copy.
        /// </summary>
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Folder of the user's datasets (.dat/.glt); the main program fills it on the first start.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DirSettings
        {
            get
            {
                // The key string must match the property name exactly, because the base class
                // registers each setting under its property name; a misspelt key throws
                // SettingsPropertyNotFoundException instead of returning a value.
                return ((string)(this["DirSettings"]));
            }
            set
            {
                // Only the in-memory value changes here; nothing reaches the user configuration
                // until Save.
                this["DirSettings"] = value;
            }
        }

        /// <summary>
        /// Folder of the datasets shared by all users; empty when there is none.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DirCommonSettings
        {
            get
            {
                return ((string)(this["DirCommonSettings"]));
            }
            set
            {
                this["DirCommonSettings"] = value;
            }
        }

        /// <summary>
        /// Off until the user turns it on; the provider converts the "False" default string to a
        /// bool when no user value is stored yet.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowAdvancedOptions
        {
            get
            {
                return ((bool)(this["ShowAdvancedOptions"]));
            }
            set
            {
                this["ShowAdvancedOptions"] = value;
            }
        }

        /// <summary>
        /// Company names for report headers, "lang|text|" pairs.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReportCompanyName
        {
            get
            {
                // GetCustomerText splits this on '|' and walks it in pairs. For example,
                // "en|North|fr|Nord|" splits into en, North, fr, Nord and a trailing empty part;
                // the loop runs only while i < Length - 1, so with langId "fr" it returns "Nord",
                // and the trailing empty part is never read as a language.
                return ((string)(this["ReportCompanyName"]));
            }
            set
            {
                this["ReportCompanyName"] = value;
            }
        }

        /// <summary>
        /// Company locations for report headers, "lang|text|" pairs.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReportCompanyLocation
        {
            get
            {
                return ((string)(this["ReportCompanyLocation"]));
            }
            set
            {
                this["ReportCompanyLocation"] = value;
            }
        }

        /// <summary>
        /// Decimals of coordinates in reports (m).
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int ReportDecimalsCoord
        {
            get
            {
                // With the default of 3, coordinates in metres are shown to the millimetre.
                return ((int)(this["ReportDecimalsCoord"]));
            }
            set
            {
                this["ReportDecimalsCoord"] = value;
            }
        }

        /// <summary>
        /// Decimals of measured distances in reports (m).
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int ReportDecimalsMeasM
        {
            get
            {
                return ((int)(this["ReportDecimalsMeasM"]));
            }
            set
            {
                this["ReportDecimalsMeasM"] = value;
            }
        }

        /// <summary>
        /// Decimals of measured angles in reports (gon).
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int ReportDecimalsMeasG
        {
            get
            {
                // The default of 4 decimals in gon resolves to 0.0001 gon, which is one cc.
                return ((int)(this["ReportDecimalsMeasG"]));
            }
            set
            {
                this["ReportDecimalsMeasG"] = value;
            }
        }

        /// <summary>
        /// Decimals of differences in reports (mm).
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int ReportDecimalsDiffMm
        {
            get
            {
                // The default of 1 shows differences in tenths of a millimetre.
                return ((int)(this["ReportDecimalsDiffMm"]));
            }
            set
            {
                this["ReportDecimalsDiffMm"] = value;
            }
        }

        /// <summary>
        /// Decimals of angle differences in reports (cc).
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int ReportDecimalsDiffCc
        {
            get
            {
                return ((int)(this["ReportDecimalsDiffCc"]));
            }
            set
            {
                this["ReportDecimalsDiffCc"] = value;
            }
        }

        /// <summary>
        /// Off by default; like the other flags, it keeps the stored user value once one has been
        /// saved.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DrawIntGridVectors
        {
            get
            {
                return ((bool)(this["DrawIntGridVectors"]));
            }
            set
            {
                this["DrawIntGridVectors"] = value;
            }
        }
    }
}
