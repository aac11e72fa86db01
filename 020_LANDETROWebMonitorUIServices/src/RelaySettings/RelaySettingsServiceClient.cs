namespace LANDETRO.WebMonitor.UI.Services.RelaySettings {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RelaySettingsServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.RelaySettings.IRelaySettingsService>, LANDETRO.WebMonitor.UI.Services.RelaySettings.IRelaySettingsService {
        
        public RelaySettingsServiceClient() {
        }
        
        public RelaySettingsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RelaySettingsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RelaySettingsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RelaySettingsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public LANDETRO.WebMonitor.UI.Services.RelaySettings.RelaySettings GetRelaySettings() {
            return base.Channel.GetRelaySettings();
        }
        
        public void SetRelaySettings(LANDETRO.WebMonitor.UI.Services.RelaySettings.RelaySettings relaySettings) {
            base.Channel.SetRelaySettings(relaySettings);
        }
        
        public LANDETRO.WebMonitor.UI.Services.RelaySettings.RelayStatus CheckRelaySettings(LANDETRO.WebMonitor.UI.Services.RelaySettings.RelaySettings unsavedRelaySettings) {
            return base.Channel.CheckRelaySettings(unsavedRelaySettings);
        }
        
        public LANDETRO.WebMonitor.UI.Services.RelaySettings.RelayStatus GetRelayStatus() {
            return base.Channel.GetRelayStatus();
        }
    }
}
