namespace LANDETRO.WebMonitor.UI.Services.DownloadCacheMaintainer {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DownloadCacheMaintainerServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.DownloadCacheMaintainer.IDownloadCacheMaintainerService>, LANDETRO.WebMonitor.UI.Services.DownloadCacheMaintainer.IDownloadCacheMaintainerService {
        
        public DownloadCacheMaintainerServiceClient() {
        }
        
        public DownloadCacheMaintainerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DownloadCacheMaintainerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DownloadCacheMaintainerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DownloadCacheMaintainerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void EraseCachedFile(string file) {
            base.Channel.EraseCachedFile(file);
        }
    }
}
