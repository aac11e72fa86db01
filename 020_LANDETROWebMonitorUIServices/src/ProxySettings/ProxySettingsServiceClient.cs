namespace LANDETRO.WebMonitor.UI.Services.ProxySettings {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ProxySettingsServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.ProxySettings.IProxySettingsService>, LANDETRO.WebMonitor.UI.Services.ProxySettings.IProxySettingsService {
        
        public ProxySettingsServiceClient() {
        }
        
        public ProxySettingsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ProxySettingsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProxySettingsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProxySettingsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public LANDETRO.WebMonitor.UI.Services.ProxySettings.ProxySettingsData GetProxySettings() {
            return base.Channel.GetProxySettings();
        }
        
        public bool SetProxySettings(LANDETRO.WebMonitor.UI.Services.ProxySettings.ProxySettingsData config) {
            return base.Channel.SetProxySettings(config);
        }
        
        public LANDETRO.WebMonitor.UI.Services.ProxySettings.ProxyCacheSettingsData GetProxyCacheSettings() {
            return base.Channel.GetProxyCacheSettings();
        }
        
        public bool SetProxyCacheSettings(LANDETRO.WebMonitor.UI.Services.ProxySettings.ProxyCacheSettingsData config) {
            return base.Channel.SetProxyCacheSettings(config);
        }
        
        public LANDETRO.WebMonitor.UI.Services.ProxySettings.ProxyHttpsSettingsData GetProxyHttpsSettings() {
            return base.Channel.GetProxyHttpsSettings();
        }
        
        public bool SetProxyHttpsSettings(LANDETRO.WebMonitor.UI.Services.ProxySettings.ProxyHttpsSettingsData config) {
            return base.Channel.SetProxyHttpsSettings(config);
        }
        
        public bool TestProxyChaining(LANDETRO.WebMonitor.UI.Services.ProxySettings.ChainedProxyData proxyData) {
            return base.Channel.TestProxyChaining(proxyData);
        }
        
        public bool CheckPort80() {
            return base.Channel.CheckPort80();
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.ProxySettings.WPADIPAddress> GetWPADIPAddresses() {
            return base.Channel.GetWPADIPAddresses();
        }
        
        public System.Collections.Generic.List<string> GetInternalIPs() {
            return base.Channel.GetInternalIPs();
        }
        
        public LANDETRO.WebMonitor.UI.Services.ProxySettings.CACertificateInformation ImportCACertificate(string certificatePath) {
            return base.Channel.ImportCACertificate(certificatePath);
        }
        
        public LANDETRO.WebMonitor.UI.Services.ProxySettings.CACertificateInformation ImportProtectedCACertificate(string certificatePath, string certificatePassword) {
            return base.Channel.ImportProtectedCACertificate(certificatePath, certificatePassword);
        }
        
        public LANDETRO.WebMonitor.UI.Services.ProxySettings.CACertificateInformation CreateCACertificate(string distinguishedName, System.DateTime effectiveDate, System.DateTime expirationDate) {
            return base.Channel.CreateCACertificate(distinguishedName, effectiveDate, expirationDate);
        }
        
        public byte[] ExportCACertificate(LANDETRO.WebMonitor.UI.Services.ProxySettings.SslCertificateType type) {
            return base.Channel.ExportCACertificate(type);
        }
        
        public byte[] ExportCustomCACertificate(LANDETRO.WebMonitor.UI.Services.ProxySettings.SslCertificateType type, byte[] rawCACertificate) {
            return base.Channel.ExportCustomCACertificate(type, rawCACertificate);
        }
    }
}
