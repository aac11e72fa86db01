namespace LANDETRO.WebMonitor.UI.Services.GeneralSettings {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class GeneralSettingsServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.GeneralSettings.IGeneralSettingsService>, LANDETRO.WebMonitor.UI.Services.GeneralSettings.IGeneralSettingsService {
        
        public GeneralSettingsServiceClient() {
        }
        
        public GeneralSettingsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public GeneralSettingsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public GeneralSettingsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public GeneralSettingsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public LANDETRO.WebMonitor.UI.Services.GeneralSettings.AccessControlData GetAccessControlData() {
            return base.Channel.GetAccessControlData();
        }
        
        public bool UpdateAccessControlData(LANDETRO.WebMonitor.UI.Services.GeneralSettings.AccessControlData data) {
            return base.Channel.UpdateAccessControlData(data);
        }
        
        public bool GetSafeSearchState() {
            return base.Channel.GetSafeSearchState();
        }
        
        public bool SetSafeSearchState(bool newState) {
            return base.Channel.SetSafeSearchState(newState);
        }
        
        public string GetLicenseKey() {
            return base.Channel.GetLicenseKey();
        }
        
        public bool SetLicenseKey(string newKey) {
            return base.Channel.SetLicenseKey(newKey);
        }
        
        public LANDETRO.WebMonitor.UI.Services.GeneralSettings.ApplicationInfo GetApplicationInfo() {
            return base.Channel.GetApplicationInfo();
        }
        
        public LANDETRO.WebMonitor.UI.Services.GeneralSettings.SupportedLanguages GetUserPagesLanguage() {
            return base.Channel.GetUserPagesLanguage();
        }
        
        public bool SetUserPagesLanguage(LANDETRO.WebMonitor.UI.Services.GeneralSettings.SupportedLanguages language) {
            return base.Channel.SetUserPagesLanguage(language);
        }
        
        public int GetDataRetention() {
            return base.Channel.GetDataRetention();
        }
        
        public bool SetDataRetention(int value) {
            return base.Channel.SetDataRetention(value);
        }
        
        public int GetDetailedDataRetention() {
            return base.Channel.GetDetailedDataRetention();
        }
        
        public bool SetDetailedDataRetention(int value) {
            return base.Channel.SetDetailedDataRetention(value);
        }
        
        public int GetFileScanningCache() {
            return base.Channel.GetFileScanningCache();
        }
        
        public bool SetFileScanningCache(int value) {
            return base.Channel.SetFileScanningCache(value);
        }
        
        public int GetTemporaryWhiteListHours() {
            return base.Channel.GetTemporaryWhiteListHours();
        }
        
        public bool SetTemporaryWhiteListHours(int value) {
            return base.Channel.SetTemporaryWhiteListHours(value);
        }
        
        public string GetProxyArrayIpAddress() {
            return base.Channel.GetProxyArrayIpAddress();
        }
        
        public bool SetProxyArrayIpAddress(string value) {
            return base.Channel.SetProxyArrayIpAddress(value);
        }
        
        public bool GetWebCategorizationState() {
            return base.Channel.GetWebCategorizationState();
        }
        
        public bool SetWebCategorizationState(bool newState) {
            return base.Channel.SetWebCategorizationState(newState);
        }
        
        public LANDETRO.WebMonitor.UI.Services.GeneralSettings.NotificationsSettingsData GetAlertingSettings() {
            return base.Channel.GetAlertingSettings();
        }
        
        public bool SetAlertingSettings(LANDETRO.WebMonitor.UI.Services.GeneralSettings.NotificationsSettingsData settings) {
            return base.Channel.SetAlertingSettings(settings);
        }
        
        public string GetAlertingServerPassword() {
            return base.Channel.GetAlertingServerPassword();
        }
        
        public LANDETRO.WebMonitor.UI.Services.GeneralSettings.AnonymizationSettings GetAnonimizationSettings() {
            return base.Channel.GetAnonimizationSettings();
        }
        
        public bool SetAnonimizationSettings(LANDETRO.WebMonitor.UI.Services.GeneralSettings.AnonymizationSettings settings) {
            return base.Channel.SetAnonimizationSettings(settings);
        }
        
        public bool ValidateAnonimizationPassword(bool firstPassword, string password) {
            return base.Channel.ValidateAnonimizationPassword(firstPassword, password);
        }
        
        public LANDETRO.WebMonitor.UI.Services.GeneralSettings.InfoModalFlags GetInfoModalFlags() {
            return base.Channel.GetInfoModalFlags();
        }
        
        public LANDETRO.WebMonitor.UI.Services.GeneralSettings.DatabaseSettings GetDatabaseSettings() {
            return base.Channel.GetDatabaseSettings();
        }
        
        public bool SetDatabaseSettings(LANDETRO.WebMonitor.UI.Services.GeneralSettings.DatabaseSettings settings) {
            return base.Channel.SetDatabaseSettings(settings);
        }
        
        public LANDETRO.WebMonitor.UI.Services.GeneralSettings.SearchTermsMonitoringSettings GetSearchTermsMonitoringSettings() {
            return base.Channel.GetSearchTermsMonitoringSettings();
        }
        
        public bool SetSearchTermsMonitoringSettings(LANDETRO.WebMonitor.UI.Services.GeneralSettings.SearchTermsMonitoringSettings settings) {
            return base.Channel.SetSearchTermsMonitoringSettings(settings);
        }
        
        public bool GetSearchTermsMonitoringState() {
            return base.Channel.GetSearchTermsMonitoringState();
        }
        
        public bool SetSearchTermsMonitoringState(bool state) {
            return base.Channel.SetSearchTermsMonitoringState(state);
        }
    }
}
