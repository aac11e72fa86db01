namespace LANDETRO.WebMonitor.UI.Services.LoggingSettings {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LoggingSettingsServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.LoggingSettings.ILoggingSettingsService>, LANDETRO.WebMonitor.UI.Services.LoggingSettings.ILoggingSettingsService {
        
        public LoggingSettingsServiceClient() {
        }
        
        public LoggingSettingsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LoggingSettingsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LoggingSettingsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LoggingSettingsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public LANDETRO.WebMonitor.UI.Services.LoggingSettings.LoggingOptions GetLoggingSettings() {
            return base.Channel.GetLoggingSettings();
        }
        
        public void UpdateLoggingSettings(LANDETRO.WebMonitor.UI.Services.LoggingSettings.LoggingOptions settings) {
            base.Channel.UpdateLoggingSettings(settings);
        }
    }
}
