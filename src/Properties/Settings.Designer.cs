namespace Weltador.Application.Prjmsp.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string Connection {
            get {
                return ((string)(this["Connection"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Checked")]
        public global::System.Windows.Forms.CheckState ShowLoginDialogAlways {
            get {
                return ((global::System.Windows.Forms.CheckState)(this["ShowLoginDialogAlways"]));
            }
            set {
                this["ShowLoginDialogAlways"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public decimal ConnectionTimeOut {
            get {
                return ((decimal)(this["ConnectionTimeOut"]));
            }
            set {
                this["ConnectionTimeOut"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/prjmsp/dlgExportProjectfromMSPtoWELTADOR.htm")]
        public string HelpWizardExportLocation {
            get {
                return ((string)(this["HelpWizardExportLocation"]));
            }
            set {
                this["HelpWizardExportLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/prjmsp/dlgImportProjectfromIFStoMSP.htm")]
        public string HelpWizardImportLocation {
            get {
                return ((string)(this["HelpWizardImportLocation"]));
            }
            set {
                this["HelpWizardImportLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/prjmsp/dlgMSPAddinSettings.htm")]
        public string HelpWizardSettingsLocation {
            get {
                return ((string)(this["HelpWizardSettingsLocation"]));
            }
            set {
                this["HelpWizardSettingsLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Checked")]
        public global::System.Windows.Forms.CheckState LockWindows {
            get {
                return ((global::System.Windows.Forms.CheckState)(this["LockWindows"]));
            }
            set {
                this["LockWindows"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unchecked")]
        public global::System.Windows.Forms.CheckState CheckLocalization {
            get {
                return ((global::System.Windows.Forms.CheckState)(this["CheckLocalization"]));
            }
            set {
                this["CheckLocalization"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unchecked")]
        public global::System.Windows.Forms.CheckState LogErrors {
            get {
                return ((global::System.Windows.Forms.CheckState)(this["LogErrors"]));
            }
            set {
                this["LogErrors"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Search_ProjectId {
            get {
                return ((string)(this["Search_ProjectId"]));
            }
            set {
                this["Search_ProjectId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Search_Name {
            get {
                return ((string)(this["Search_Name"]));
            }
            set {
                this["Search_Name"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Search_Description {
            get {
                return ((string)(this["Search_Description"]));
            }
            set {
                this["Search_Description"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LOV_ProjectId {
            get {
                return ((string)(this["LOV_ProjectId"]));
            }
            set {
                this["LOV_ProjectId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Search_MatchCase {
            get {
                return ((bool)(this["Search_MatchCase"]));
            }
            set {
                this["Search_MatchCase"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EnvironmentUrl {
            get {
                return ((string)(this["EnvironmentUrl"]));
            }
            set {
                this["EnvironmentUrl"] = value;
            }
        }
        
        public Settings() {
            this.SettingsSaving += this.SettingsSavingEventHandler;
            this.SettingsLoaded += this.SettingsLoadedEventHandler;
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
            try
            {
                LoadSettings();
            }
            catch (global::System.Exception ex)
            {
                Weltador.Application.Prjmsp.Globals.PrjmspException.Show(ex);
            }
        }
        
        private void SettingsLoadedEventHandler(object sender, global::System.Configuration.SettingsLoadedEventArgs e) {
            try
            {
                LoadSettings();
            }
            catch (global::System.Exception ex)
            {
                Weltador.Application.Prjmsp.Globals.PrjmspException.Show(ex);
            }
        }

        public void LoadSettings()
        {
            try
            {
                if ((Default != null) && (Default.Connection != null))
                {
                }
            }
            catch (global::System.Exception)
            {
                throw;
            }
        }
    }
}
