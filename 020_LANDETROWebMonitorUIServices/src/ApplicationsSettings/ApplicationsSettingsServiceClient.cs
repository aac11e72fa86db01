namespace LANDETRO.WebMonitor.UI.Services.ApplicationsSettings {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ApplicationsSettingsServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.ApplicationsSettings.IApplicationsSettingsService>, LANDETRO.WebMonitor.UI.Services.ApplicationsSettings.IApplicationsSettingsService {
        
        public ApplicationsSettingsServiceClient() {
        }
        
        public ApplicationsSettingsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ApplicationsSettingsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ApplicationsSettingsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ApplicationsSettingsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public LANDETRO.WebMonitor.UI.Services.ApplicationsSettings.Application[] GetAllApplications(int startElement, int numberOfElements) {
            return base.Channel.GetAllApplications(startElement, numberOfElements);
        }
        
        public LANDETRO.WebMonitor.UI.Services.ApplicationsSettings.Application[] GetApplications(string namePrefix, int startElement, int numberOfElements) {
            return base.Channel.GetApplications(namePrefix, startElement, numberOfElements);
        }
        
        public LANDETRO.WebMonitor.UI.Services.ApplicationsSettings.Application GetApplicationById(string appId) {
            return base.Channel.GetApplicationById(appId);
        }
        
        public LANDETRO.WebMonitor.UI.Services.ApplicationsSettings.Application GetApplicationByName(string appName) {
            return base.Channel.GetApplicationByName(appName);
        }
        
        public LANDETRO.WebMonitor.UI.Services.ApplicationsSettings.Application[] GetApplicationsByCategory(string category) {
            return base.Channel.GetApplicationsByCategory(category);
        }
        
        public string[] GetApplicationCategories() {
            return base.Channel.GetApplicationCategories();
        }
    }
}
