namespace LANDETRO.WebMonitor.UI.Services.ServicesController {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class BeldaTiaServicesControllerServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.ServicesController.IBeldaTiaServicesControllerService>, LANDETRO.WebMonitor.UI.Services.ServicesController.IBeldaTiaServicesControllerService {
        
        public BeldaTiaServicesControllerServiceClient() {
        }
        
        public BeldaTiaServicesControllerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public BeldaTiaServicesControllerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BeldaTiaServicesControllerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BeldaTiaServicesControllerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void ValidateAdminCredentials(LANDETRO.WebMonitor.UI.Services.ServicesController.Credentials user) {
            base.Channel.ValidateAdminCredentials(user);
        }
        
        public void RestartService(LANDETRO.WebMonitor.UI.Services.ServicesController.BeldaTiaService service) {
            base.Channel.RestartService(service);
        }
        
        public void EnableServicePrivilege(LANDETRO.WebMonitor.UI.Services.ServicesController.Credentials user) {
            base.Channel.EnableServicePrivilege(user);
        }
        
        public void SetServicesCredentials(LANDETRO.WebMonitor.UI.Services.ServicesController.Credentials credentials) {
            base.Channel.SetServicesCredentials(credentials);
        }
        
        public void RestartServices() {
            base.Channel.RestartServices();
        }
    }
}
