namespace Manager.Main.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseDefaultDownloadText {
            get {
                return ((bool)(this["UseDefaultDownloadText"]));
            }
            set {
                this["UseDefaultDownloadText"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("New Database")]
        public string DownloadText {
            get {
                return ((string)(this["DownloadText"]));
            }
            set {
                this["DownloadText"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseDownloadDate {
            get {
                return ((bool)(this["UseDownloadDate"]));
            }
            set {
                this["UseDownloadDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseDownloadTime {
            get {
                return ((bool)(this["UseDownloadTime"]));
            }
            set {
                this["UseDownloadTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutostartComm {
            get {
                return ((bool)(this["AutostartComm"]));
            }
            set {
                this["AutostartComm"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DatabasePathFolder {
            get {
                return ((string)(this["DatabasePathFolder"]));
            }
            set {
                this["DatabasePathFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseDatabasePathFolder {
            get {
                return ((bool)(this["UseDatabasePathFolder"]));
            }
            set {
                this["UseDatabasePathFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.updates.example/updates/")]
        public string BaseHttpUpdateRepositoryPath {
            get {
                return ((string)(this["BaseHttpUpdateRepositoryPath"]));
            }
            set {
                this["BaseHttpUpdateRepositoryPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CreateReportsNubersOfPages {
            get {
                return ((bool)(this["CreateReportsNubersOfPages"]));
            }
            set {
                this["CreateReportsNubersOfPages"] = value;
            }
        }
    }
}
