/*
 * Four user-scoped values are exposed through ApplicationSettingsBase, whose string-keyed indexer
 * stores and fetches each one. Each getter casts the stored object back to the property's type,
 * and each setter writes under the same key. When nothing has been stored yet, a value comes from
 * its DefaultSettingValue string, converted to that type. One shared instance is built once,
 * wrapped by Synchronized for thread-safe access, and handed out through Default.
 */
namespace dortavel.geodesy.geosuite.transformer.ltop.Properties
{
    /// <summary>
    /// User settings of the LTOP dialogs, kept per user; changes persist after Save.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// The cast back to Settings is needed because Synchronized is declared to return
        /// SettingsBase, not the derived type.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Size of the LTOP dialog; "0, 0" keeps the designer size.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size WindowSize
        {
            get
            {
                // The key must match the property name exactly, because the indexer throws on an
                // unknown name rather than returning a default.
                return ((global::System.Drawing.Size)(this["WindowSize"]));
            }
            set
            {
                this["WindowSize"] = value;
            }
        }

        /// <summary>
        /// The "True" default string is converted to bool on a read when no user value has been
        /// stored.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowFilesList
        {
            get
            {
                return ((bool)(this["ShowFilesList"]));
            }
            set
            {
                this["ShowFilesList"] = value;
            }
        }

        /// <summary>
        /// The getter uses a reference cast with no conversion, so it returns whatever string was
        /// last assigned, or the attribute default.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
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
        /// Index of the survey type chosen last (0 = national survey), taken by a new dataset.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastSurveyType
        {
            get
            {
                // This unboxing cast needs a boxed int, and the setter guarantees one because its
                // value parameter is an int.
                return ((int)(this["LastSurveyType"]));
            }
            set
            {
                this["LastSurveyType"] = value;
            }
        }
    }
}
