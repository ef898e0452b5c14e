/*
 * The magnetic declination window's last east and north values and its anomaly choice are held as
 * three user-scoped entries in one shared ApplicationSettingsBase instance. Each property forwards
 * to the string-keyed indexer.
 */
namespace dortavel.geodesy.geosuite.transformer.magnetic_declination.Properties
{
    /// <summary>
    /// The magnetic declination window's last input, kept per user.
    /// </summary>
    [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// The instance is created once by the static initialiser, wrapped by Synchronized, and
        /// reached only through Default.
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
        /// The default is a string converted to double when no user value exists, so the getter's
        /// unboxing cast always finds a double.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600000")]
        public double LastEast
        {
            get
            {
                return ((double)(this["LastEast"]));
            }
            set
            {
                this["LastEast"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200000")]
        public double LastNorth
        {
            get
            {
                return ((double)(this["LastNorth"]));
            }
            set
            {
                this["LastNorth"] = value;
            }
        }

        /// <summary>
        /// The "True" default means the anomaly option is on until the user stores another value.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AddAnomaly
        {
            get
            {
                return ((bool)(this["AddAnomaly"]));
            }
            set
            {
                this["AddAnomaly"] = value;
            }
        }
    }
}
