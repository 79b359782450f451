namespace WelviTro.FsFlight.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public byte Position_type {
            get {
                return ((byte)(this["Position_type"]));
            }
            set {
                this["Position_type"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_task_file {
            get {
                return ((string)(this["Last_task_file"]));
            }
            set {
                this["Last_task_file"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_tracklog_folder {
            get {
                return ((string)(this["Last_tracklog_folder"]));
            }
            set {
                this["Last_tracklog_folder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Tracklog_point_info_synced {
            get {
                return ((bool)(this["Tracklog_point_info_synced"]));
            }
            set {
                this["Tracklog_point_info_synced"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Maximized")]
        public global::System.Windows.Forms.FormWindowState FrmXcFlight_WindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["FrmXcFlight_WindowState"]));
            }
            set {
                this["FrmXcFlight_WindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FrmXcFlight_Location {
            get {
                return ((global::System.Drawing.Point)(this["FrmXcFlight_Location"]));
            }
            set {
                this["FrmXcFlight_Location"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000, 700")]
        public global::System.Drawing.Size FrmXcFlight_ClientSize {
            get {
                return ((global::System.Drawing.Size)(this["FrmXcFlight_ClientSize"]));
            }
            set {
                this["FrmXcFlight_ClientSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("315")]
        public int FrmXcFlight_splitContainer1_SplitterDistance {
            get {
                return ((int)(this["FrmXcFlight_splitContainer1_SplitterDistance"]));
            }
            set {
                this["FrmXcFlight_splitContainer1_SplitterDistance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("337")]
        public int FrmXcFlight_splitContainer2_SplitterDistance {
            get {
                return ((int)(this["FrmXcFlight_splitContainer2_SplitterDistance"]));
            }
            set {
                this["FrmXcFlight_splitContainer2_SplitterDistance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IgnoreMissingTracklogpointsInsideFirstTurnpoint {
            get {
                return ((bool)(this["IgnoreMissingTracklogpointsInsideFirstTurnpoint"]));
            }
            set {
                this["IgnoreMissingTracklogpointsInsideFirstTurnpoint"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_tracklog_convert_folder {
            get {
                return ((string)(this["Last_tracklog_convert_folder"]));
            }
            set {
                this["Last_tracklog_convert_folder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Last_GpsDump4_path {
            get {
                return ((string)(this["Last_GpsDump4_path"]));
            }
            set {
                this["Last_GpsDump4_path"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Rename407408_folder {
            get {
                return ((string)(this["Rename407408_folder"]));
            }
            set {
                this["Rename407408_folder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseTracklogFilter {
            get {
                return ((bool)(this["UseTracklogFilter"]));
            }
            set {
                this["UseTracklogFilter"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://updates.example/prog/fs/LastVersionOfFs.asmx")]
        public string FsFlight_org_tracklog_fs_LastVersionOfFs {
            get {
                return ((string)(this["FsFlight_org_tracklog_fs_LastVersionOfFs"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool NewAssemblyVersion {
            get {
                return ((bool)(this["NewAssemblyVersion"]));
            }
            set {
                this["NewAssemblyVersion"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseLegacyLandingDetection {
            get {
                return ((bool)(this["UseLegacyLandingDetection"]));
            }
            set {
                this["UseLegacyLandingDetection"] = value;
            }
        }
    }
}
