/*
 * Holds per-user preferences in a settings class derived from ApplicationSettingsBase and shared
 * through one synchronized instance reached via Default. Each property reads and writes the base
 * indexer under a key equal to its own name. Until a stored value exists, the indexer returns the
 * value from the property's DefaultSettingValue attribute. Values assigned here stay in memory and
 * reach the user's settings store only when Save is called on the instance.
 */
namespace dortavel.geodesy.geosuite.transformer.reframe.Properties
{


    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the new instance so that reads and writes from several threads are
        /// serialized; the field is created once, when the class is first used.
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
        /// The key string must match the property name exactly, because the base class looks up its
        /// settings property by that key; a mismatch fails at run time, not at compile time.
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
        /// The default text "False" is converted by the base class to the bool false on first read,
        /// so the cast below does not fail before anything has been saved.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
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
        /// This and the five int properties after it all default to 0 and follow the same pattern,
        /// differing only in their key.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastInPlaFrame
        {
            get
            {
                // The base class has already converted the stored or default text to an int, so
                // this cast only unboxes; a fresh profile yields 0.
                return ((int)(this["LastInPlaFrame"]));
            }
            set
            {
                this["LastInPlaFrame"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastOutPlaFrame
        {
            get
            {
                return ((int)(this["LastOutPlaFrame"]));
            }
            set
            {
                this["LastOutPlaFrame"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastInPlaFormat
        {
            get
            {
                return ((int)(this["LastInPlaFormat"]));
            }
            set
            {
                this["LastInPlaFormat"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastOutPlaFormat
        {
            get
            {
                return ((int)(this["LastOutPlaFormat"]));
            }
            set
            {
                this["LastOutPlaFormat"] = value;
            }
        }

        /// <summary>
        /// No range is enforced in this or the other int setters; any int, negative included, is
        /// stored and returned unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastInAltFrame
        {
            get
            {
                return ((int)(this["LastInAltFrame"]));
            }
            set
            {
                this["LastInAltFrame"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastOutAltFrame
        {
            get
            {
                return ((int)(this["LastOutAltFrame"]));
            }
            set
            {
                // Assigning marks the settings as changed, but the new value is lost when the
                // program exits unless Save runs first.
                this["LastOutAltFrame"] = value;
            }
        }
    }
}
