namespace LANDETRO.WebMonitor.UI.Services.AutoUpdate {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AutoUpdateServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.AutoUpdate.IAutoUpdateService>, LANDETRO.WebMonitor.UI.Services.AutoUpdate.IAutoUpdateService {
        
        public AutoUpdateServiceClient() {
        }
        
        public AutoUpdateServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AutoUpdateServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AutoUpdateServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AutoUpdateServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void StartUpdateForEngine(LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType engineType) {
            base.Channel.StartUpdateForEngine(engineType);
        }
        
        public LANDETRO.WebMonitor.UI.Services.AutoUpdate.UpdateStatus GetUpdateStatus(LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType engineType) {
            return base.Channel.GetUpdateStatus(engineType);
        }
        
        public void CancelUpdateForEngine(LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType engineType) {
            base.Channel.CancelUpdateForEngine(engineType);
        }
        
        public LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineSettings GetAutoUpdateSettings(LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType engineType) {
            return base.Channel.GetAutoUpdateSettings(engineType);
        }
        
        public bool SetAutoUpdateSettings(LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType engineType, LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineSettings settings) {
            return base.Channel.SetAutoUpdateSettings(engineType, settings);
        }
        
        public LANDETRO.WebMonitor.UI.Services.AutoUpdate.AutoUpdateEngineData GetAutoUpdateEngineData(LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType engineType) {
            return base.Channel.GetAutoUpdateEngineData(engineType);
        }
        
        public bool GetNotifySuccessfulUpdatesForSecEngines() {
            return base.Channel.GetNotifySuccessfulUpdatesForSecEngines();
        }
        
        public bool SetNotifySuccessfulUpdatesForSecEngines(bool enabled) {
            return base.Channel.SetNotifySuccessfulUpdatesForSecEngines(enabled);
        }
        
        public bool GetNotifySuccessfulUpdatesForWebgrade() {
            return base.Channel.GetNotifySuccessfulUpdatesForWebgrade();
        }
        
        public bool SetNotifySuccessfulUpdatesForWebgrade(bool state) {
            return base.Channel.SetNotifySuccessfulUpdatesForWebgrade(state);
        }
        
        public bool SetNotifySuccessfulAppliedPatches(bool enabled) {
            return base.Channel.SetNotifySuccessfulAppliedPatches(enabled);
        }
        
        public bool GetNotifySuccessfulAppliedPatches() {
            return base.Channel.GetNotifySuccessfulAppliedPatches();
        }
    }
}
