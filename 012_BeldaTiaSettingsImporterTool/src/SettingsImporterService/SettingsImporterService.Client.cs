namespace BeldaTia.SettingsImporterTool.SettingsImporterService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SettingsImporterServiceClient : System.ServiceModel.ClientBase<BeldaTia.SettingsImporterTool.SettingsImporterService.ISettingsImporterService>, BeldaTia.SettingsImporterTool.SettingsImporterService.ISettingsImporterService {
        
        public SettingsImporterServiceClient() {
        }
        
        public SettingsImporterServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SettingsImporterServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SettingsImporterServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SettingsImporterServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public byte[] ExportSettings() {
            return base.Channel.ExportSettings();
        }
        
        public void ImportSettings(byte[] settings, BeldaTia.SettingsImporterTool.SettingsImporterService.SettingsImporterOptions options) {
            base.Channel.ImportSettings(settings, options);
        }
    }
}
