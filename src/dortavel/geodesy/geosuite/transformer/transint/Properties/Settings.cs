/*
 * Holds the TRANSINT dialog's per-user settings in the roaming profile. Each property reads and
 * writes its value through the base class indexer under its own name, and changes are kept only
 * when Save is called on the shared instance.
 */
namespace dortavel.geodesy.geosuite.transformer.transint.Properties
{
    /// <summary>
    /// The TRANSINT dialog's user settings: language, files list shown and window size (an empty
    /// size keeps the designer's).
    /// </summary>
    [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// A single synchronized wrapper, so every caller shares one thread-safe set of values.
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
        /// Holds "auto" until another value is set and saved.
        /// </summary>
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
        /// The default text "0, 0" converts to a Size of zero width and height, which is
        /// Size.Empty.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size WindowSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["WindowSize"]));
            }
            set
            {
                this["WindowSize"] = value;
            }
        }
    }
}
