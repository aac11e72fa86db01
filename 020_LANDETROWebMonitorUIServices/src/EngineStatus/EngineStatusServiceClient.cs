namespace LANDETRO.WebMonitor.UI.Services.EngineStatus {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EngineStatusServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.EngineStatus.IEngineStatusService>, LANDETRO.WebMonitor.UI.Services.EngineStatus.IEngineStatusService {
        
        public EngineStatusServiceClient() {
        }
        
        public EngineStatusServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EngineStatusServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EngineStatusServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EngineStatusServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GetEngineStatusString(LANDETRO.WebMonitor.UI.Services.EngineStatus.EngineStatusType type) {
            return base.Channel.GetEngineStatusString(type);
        }
        
        public LANDETRO.WebMonitor.UI.Services.EngineStatus.EngineStatus GetEngineStatus(LANDETRO.WebMonitor.UI.Services.EngineStatus.EngineType type) {
            return base.Channel.GetEngineStatus(type);
        }
        
        public string GetEngineUpdateStatus(LANDETRO.WebMonitor.UI.Services.EngineStatus.EngineType type) {
            return base.Channel.GetEngineUpdateStatus(type);
        }
        
        public void StartUpdateForEngine(LANDETRO.WebMonitor.UI.Services.EngineStatus.EngineType type) {
            base.Channel.StartUpdateForEngine(type);
        }
    }
}
