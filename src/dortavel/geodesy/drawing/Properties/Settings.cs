namespace dortavel.geodesy.drawing.Properties
{
    /// <summary>
    /// The user settings of the graphical view. Each value reads as its DefaultSettingValue until
    /// it is assigned, and changes persist only after Save is called. A collection without a
    /// default reads as null until it is saved once.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Mono writes the values that were not assigned as empty text, which reads back as empty
        /// colours; each value is assigned before saving, so all are written.
        /// </summary>
        public override void Save()
        {
            foreach (global::System.Configuration.SettingsProperty property in Properties) this[property.Name] = this[property.Name];
            base.Save();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AutoShowLabelBackground
        {
            get
            {
                return ((int)(this["AutoShowLabelBackground"]));
            }
            set
            {
                this["AutoShowLabelBackground"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int AutoShowLabels
        {
            get
            {
                return ((int)(this["AutoShowLabels"]));
            }
            set
            {
                this["AutoShowLabels"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color BackgroundColor
        {
            get
            {
                return ((global::System.Drawing.Color)(this["BackgroundColor"]));
            }
            set
            {
                this["BackgroundColor"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection CustomColors
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["CustomColors"]));
            }
            set
            {
                this["CustomColors"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long LastCacheClear
        {
            get
            {
                return ((long)(this["LastCacheClear"]));
            }
            set
            {
                this["LastCacheClear"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int LastExportFormat
        {
            get
            {
                return ((int)(this["LastExportFormat"]));
            }
            set
            {
                this["LastExportFormat"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection LastFalseXY
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["LastFalseXY"]));
            }
            set
            {
                this["LastFalseXY"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastGoto
        {
            get
            {
                return ((string)(this["LastGoto"]));
            }
            set
            {
                this["LastGoto"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection LastOrigin
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["LastOrigin"]));
            }
            set
            {
                this["LastOrigin"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.0001")]
        public double LastScale
        {
            get
            {
                return ((double)(this["LastScale"]));
            }
            set
            {
                this["LastScale"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUserPrefs
        {
            get
            {
                return ((string)(this["LastUserPrefs"]));
            }
            set
            {
                this["LastUserPrefs"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastWmsServer
        {
            get
            {
                return ((string)(this["LastWmsServer"]));
            }
            set
            {
                this["LastWmsServer"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection LastWmsServers
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["LastWmsServers"]));
            }
            set
            {
                this["LastWmsServers"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection LayersColWidth
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["LayersColWidth"]));
            }
            set
            {
                this["LayersColWidth"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LayersDefaultColors
        {
            get
            {
                return ((int)(this["LayersDefaultColors"]));
            }
            set
            {
                this["LayersDefaultColors"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public int LayersSplitWidth
        {
            get
            {
                return ((int)(this["LayersSplitWidth"]));
            }
            set
            {
                this["LayersSplitWidth"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public int LegendSplitHeight
        {
            get
            {
                return ((int)(this["LegendSplitHeight"]));
            }
            set
            {
                this["LegendSplitHeight"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int LinkViewColors
        {
            get
            {
                return ((int)(this["LinkViewColors"]));
            }
            set
            {
                this["LinkViewColors"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LowestLayerOpaque
        {
            get
            {
                return ((bool)(this["LowestLayerOpaque"]));
            }
            set
            {
                this["LowestLayerOpaque"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public int MaxCacheSize
        {
            get
            {
                return ((int)(this["MaxCacheSize"]));
            }
            set
            {
                this["MaxCacheSize"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public global::System.Drawing.Color NorthColor
        {
            get
            {
                return ((global::System.Drawing.Color)(this["NorthColor"]));
            }
            set
            {
                this["NorthColor"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int NorthPosition
        {
            get
            {
                return ((int)(this["NorthPosition"]));
            }
            set
            {
                this["NorthPosition"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection PrintPageMargins
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["PrintPageMargins"]));
            }
            set
            {
                this["PrintPageMargins"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PrintPageOrientation
        {
            get
            {
                return ((int)(this["PrintPageOrientation"]));
            }
            set
            {
                this["PrintPageOrientation"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyPassword
        {
            get
            {
                return ((string)(this["ProxyPassword"]));
            }
            set
            {
                this["ProxyPassword"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyUrl
        {
            get
            {
                return ((string)(this["ProxyUrl"]));
            }
            set
            {
                this["ProxyUrl"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ProxyUseCredentials
        {
            get
            {
                return ((bool)(this["ProxyUseCredentials"]));
            }
            set
            {
                this["ProxyUseCredentials"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyUser
        {
            get
            {
                return ((string)(this["ProxyUser"]));
            }
            set
            {
                this["ProxyUser"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int ShowLayers
        {
            get
            {
                return ((int)(this["ShowLayers"]));
            }
            set
            {
                this["ShowLayers"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int ShowLegend
        {
            get
            {
                return ((int)(this["ShowLegend"]));
            }
            set
            {
                this["ShowLegend"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int ShowNorth
        {
            get
            {
                return ((int)(this["ShowNorth"]));
            }
            set
            {
                this["ShowNorth"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int UseDortavelDatasets
        {
            get
            {
                return ((int)(this["UseDortavelDatasets"]));
            }
            set
            {
                this["UseDortavelDatasets"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseProxy
        {
            get
            {
                return ((bool)(this["UseProxy"]));
            }
            set
            {
                this["UseProxy"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ViewPropertiesTab
        {
            get
            {
                return ((int)(this["ViewPropertiesTab"]));
            }
            set
            {
                this["ViewPropertiesTab"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
