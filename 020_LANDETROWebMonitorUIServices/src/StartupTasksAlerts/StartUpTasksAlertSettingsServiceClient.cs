namespace LANDETRO.WebMonitor.UI.Services.StartupTasksAlerts {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class StartUpTasksAlertSettingsServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.StartupTasksAlerts.IStartUpTasksAlertSettingsService>, LANDETRO.WebMonitor.UI.Services.StartupTasksAlerts.IStartUpTasksAlertSettingsService {
        
        public StartUpTasksAlertSettingsServiceClient() {
        }
        
        public StartUpTasksAlertSettingsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public StartUpTasksAlertSettingsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public StartUpTasksAlertSettingsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public StartUpTasksAlertSettingsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.StartupTasksAlerts.TaskAlert> GetStartUpTaskAlertList() {
            return base.Channel.GetStartUpTaskAlertList();
        }
        
        public void DismissStartUpTaskAlertId(string id) {
            base.Channel.DismissStartUpTaskAlertId(id);
        }
    }
}
