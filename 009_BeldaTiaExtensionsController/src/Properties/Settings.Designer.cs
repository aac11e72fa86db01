namespace BeldaTia.ExtensionsController.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("antiphishing.db")]
        public string AntiPhishingDatabase {
            get {
                return ((string)(this["AntiPhishingDatabase"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Engines\\AntiPhishing1")]
        public string AntiPhishingFirstInstanceSubFolder {
            get {
                return ((string)(this["AntiPhishingFirstInstanceSubFolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Engines\\AntiPhishing2")]
        public string AntiPhishingSecondInstanceSubFolder {
            get {
                return ((string)(this["AntiPhishingSecondInstanceSubFolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("current_revision.txt")]
        public string AntiPhishingUpdateVersionFile {
            get {
                return ((string)(this["AntiPhishingUpdateVersionFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("current_revision.txt")]
        public string AntiPhishingVersionFile {
            get {
                return ((string)(this["AntiPhishingVersionFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BitDefender")]
        public string BitDefender {
            get {
                return ((string)(this["BitDefender"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BitDefenderController.exe")]
        public string BitDefenderFile {
            get {
                return ((string)(this["BitDefenderFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WebMonitor-Engines.BitDefender-Controller-1")]
        public string BitDefenderFirstInstaceControllerAddress {
            get {
                return ((string)(this["BitDefenderFirstInstaceControllerAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Engines\\BitDefender1\\")]
        public string BitDefenderFistInstanceSubfolder {
            get {
                return ((string)(this["BitDefenderFistInstanceSubfolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WebMonitor-Engines.BitDefender-Controller-2")]
        public string BitDefenderSecondInstaceControllerAddress {
            get {
                return ((string)(this["BitDefenderSecondInstaceControllerAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Engines\\BitDefender2\\")]
        public string BitDefenderSecondInstanceSubfolder {
            get {
                return ((string)(this["BitDefenderSecondInstanceSubfolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("current_revision.txt")]
        public string BitDefenderVersionFile {
            get {
                return ((string)(this["BitDefenderVersionFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:30")]
        public global::System.TimeSpan CategorizationWaitTimeOut {
            get {
                return ((global::System.TimeSpan)(this["CategorizationWaitTimeOut"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WMON-DEVICE-EVALUATION")]
        public string DeviceIdForLicenseTypeEvaluation {
            get {
                return ((string)(this["DeviceIdForLicenseTypeEvaluation"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WMON-DEVICE-FULL")]
        public string DeviceIdForLicenseTypeFull {
            get {
                return ((string)(this["DeviceIdForLicenseTypeFull"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WMON-DEVICE-INVALID")]
        public string DeviceIdForLicenseTypeInvalid {
            get {
                return ((string)(this["DeviceIdForLicenseTypeInvalid"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WMON-DEVICE-WEBFILTERING")]
        public string DeviceIdForLicenseTypeWebFiltering {
            get {
                return ((string)(this["DeviceIdForLicenseTypeWebFiltering"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:01:00")]
        public global::System.TimeSpan ExtensionReconnectTimeSpan {
            get {
                return ((global::System.TimeSpan)(this["ExtensionReconnectTimeSpan"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int ExtensionRetriesCount {
            get {
                return ((int)(this["ExtensionRetriesCount"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ttfilterrulesdomains.dat")]
        public string GaldeRelDomainsFile {
            get {
                return ((string)(this["GaldeRelDomainsFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Engines\\GaldeRel1")]
        public string GaldeRelFirstInstanceSubFolder {
            get {
                return ((string)(this["GaldeRelFirstInstanceSubFolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Engines\\GaldeRel2")]
        public string GaldeRelSecondInstanceSubFolder {
            get {
                return ((string)(this["GaldeRelSecondInstanceSubFolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ttfilterrulesurls.dat")]
        public string GaldeRelUrlsFile {
            get {
                return ((string)(this["GaldeRelUrlsFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("current_revision.txt")]
        public string GaldeRelVersionFile {
            get {
                return ((string)(this["GaldeRelVersionFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("{0}_current_revision.txt")]
        public string GenericVersionFile {
            get {
                return ((string)(this["GenericVersionFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Kaspersky")]
        public string Kaspersky {
            get {
                return ((string)(this["Kaspersky"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("KasperskyController.exe")]
        public string KasperskyFile {
            get {
                return ((string)(this["KasperskyFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WebMonitor-Engines.Kaspersky-Controller-1")]
        public string KasperskyFirstInstanceControllerAddress {
            get {
                return ((string)(this["KasperskyFirstInstanceControllerAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Engines\\Kaspersky1\\")]
        public string KasperskyFirstInstanceSubfolder {
            get {
                return ((string)(this["KasperskyFirstInstanceSubfolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WebMonitor-Engines.Kaspersky-Controller-2")]
        public string KasperskySecondInstanceControllerAddress {
            get {
                return ((string)(this["KasperskySecondInstanceControllerAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Engines\\Kaspersky2\\")]
        public string KasperskySecondInstanceSubfolder {
            get {
                return ((string)(this["KasperskySecondInstanceSubfolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("current_revision.txt")]
        public string KasperskyVersionFile {
            get {
                return ((string)(this["KasperskyVersionFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:30")]
        public global::System.TimeSpan ProcessExtensionUpdateWaitTimeout {
            get {
                return ((global::System.TimeSpan)(this["ProcessExtensionUpdateWaitTimeout"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WMON-PRODUCT-EVALUATION")]
        public string ProductIdForLicenseTypeEvaluation {
            get {
                return ((string)(this["ProductIdForLicenseTypeEvaluation"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WMON-PRODUCT-FULL")]
        public string ProductIdForLicenseTypeFull {
            get {
                return ((string)(this["ProductIdForLicenseTypeFull"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WMON-PRODUCT-INVALID")]
        public string ProductIdForLicenseTypeInvalid {
            get {
                return ((string)(this["ProductIdForLicenseTypeInvalid"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WMON-PRODUCT-WEBFILTERING")]
        public string ProductIdForLicenseTypeWebFiltering {
            get {
                return ((string)(this["ProductIdForLicenseTypeWebFiltering"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("version")]
        public string VersionId {
            get {
                return ((string)(this["VersionId"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Vipre")]
        public string Vipre {
            get {
                return ((string)(this["Vipre"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("VipreController.exe")]
        public string VipreFile {
            get {
                return ((string)(this["VipreFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WebMonitor-Engines.Vipre-Controller-1")]
        public string VipreFirstInstanceControllerAddress {
            get {
                return ((string)(this["VipreFirstInstanceControllerAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Engines\\Vipre1\\")]
        public string VipreFirstInstanceSubfolder {
            get {
                return ((string)(this["VipreFirstInstanceSubfolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WebMonitor-Engines.Vipre-Controller-2")]
        public string VipreSecondInstanceControllerAddress {
            get {
                return ((string)(this["VipreSecondInstanceControllerAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Engines\\Vipre2\\")]
        public string VipreSecondInstanceSubfolder {
            get {
                return ((string)(this["VipreSecondInstanceSubfolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("current_revision.txt")]
        public string VipreVersionFile {
            get {
                return ((string)(this["VipreVersionFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WebGrade")]
        public string WebGrade {
            get {
                return ((string)(this["WebGrade"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CategorizationController.exe")]
        public string WebGradeFile {
            get {
                return ((string)(this["WebGradeFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WebMonitor-Engines.WebGrade-Controller-1")]
        public string WebGradeFirstInstanceControllerAddress {
            get {
                return ((string)(this["WebGradeFirstInstanceControllerAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Engines\\WebGrade1\\")]
        public string WebGradeFirstInstanceSubfolder {
            get {
                return ((string)(this["WebGradeFirstInstanceSubfolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WebMonitor-Engines.WebGrade-Controller-2")]
        public string WebGradeSecondInstanceControllerAddress {
            get {
                return ((string)(this["WebGradeSecondInstanceControllerAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Engines\\WebGrade2\\")]
        public string WebGradeSecondInstanceSubfolder {
            get {
                return ((string)(this["WebGradeSecondInstanceSubfolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("current_revision.txt")]
        public string WebGradeVersionFile {
            get {
                return ((string)(this["WebGradeVersionFile"]));
            }
        }
    }
}
