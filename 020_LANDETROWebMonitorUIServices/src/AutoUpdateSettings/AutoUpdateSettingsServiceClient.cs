namespace LANDETRO.WebMonitor.UI.Services.AutoUpdateSettings {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AutoUpdateSettingsServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.AutoUpdateSettings.IAutoUpdateSettingsService>, LANDETRO.WebMonitor.UI.Services.AutoUpdateSettings.IAutoUpdateSettingsService {
        
        public AutoUpdateSettingsServiceClient() {
        }
        
        public AutoUpdateSettingsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AutoUpdateSettingsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AutoUpdateSettingsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AutoUpdateSettingsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public LANDETRO.WebMonitor.UI.Services.AutoUpdateSettings.EngineAutoUpdateSettings GetAutoUpdateSettings(LANDETRO.WebMonitor.UI.Services.AutoUpdateSettings.EngineType engineType) {
            return base.Channel.GetAutoUpdateSettings(engineType);
        }
        
        public bool SetAutoUpdateSettings(LANDETRO.WebMonitor.UI.Services.AutoUpdateSettings.EngineType engineType, LANDETRO.WebMonitor.UI.Services.AutoUpdateSettings.EngineAutoUpdateSettings settings) {
            return base.Channel.SetAutoUpdateSettings(engineType, settings);
        }
    }
}
