namespace LANDETRO.WebMonitor.UI.Services.FileTypeSettings {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FileTypeSettingsServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.FileTypeSettings.IFileTypeSettingsService>, LANDETRO.WebMonitor.UI.Services.FileTypeSettings.IFileTypeSettingsService {
        
        public FileTypeSettingsServiceClient() {
        }
        
        public FileTypeSettingsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public FileTypeSettingsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FileTypeSettingsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FileTypeSettingsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public LANDETRO.WebMonitor.UI.Services.FileTypeSettings.FileType[] ListAvailablePredefinedFileTypes() {
            return base.Channel.ListAvailablePredefinedFileTypes();
        }
        
        public LANDETRO.WebMonitor.UI.Services.FileTypeSettings.FileTypeCategoryList GetScanningFileCategories() {
            return base.Channel.GetScanningFileCategories();
        }
        
        public void AddOrUpdateCustomFileType(LANDETRO.WebMonitor.UI.Services.FileTypeSettings.FileType fileType) {
            base.Channel.AddOrUpdateCustomFileType(fileType);
        }
        
        public LANDETRO.WebMonitor.UI.Services.FileTypeSettings.FileType[] GetCustomFileTypes() {
            return base.Channel.GetCustomFileTypes();
        }
        
        public LANDETRO.WebMonitor.UI.Services.FileTypeSettings.FileType GetCustomFileType(int id) {
            return base.Channel.GetCustomFileType(id);
        }
        
        public void DeleteCustomFileType(int id) {
            base.Channel.DeleteCustomFileType(id);
        }
    }
}
