namespace LANDETRO.WebMonitor.UI.Services.JustInTime {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class JustInTimeServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.JustInTime.IJustInTimeService>, LANDETRO.WebMonitor.UI.Services.JustInTime.IJustInTimeService {
        
        public JustInTimeServiceClient() {
        }
        
        public JustInTimeServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public JustInTimeServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public JustInTimeServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public JustInTimeServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public LANDETRO.WebMonitor.UI.Services.JustInTime.BandwidthDataInfo GetBandwidthDataInfo() {
            return base.Channel.GetBandwidthDataInfo();
        }
        
        public LANDETRO.WebMonitor.UI.Services.JustInTime.WebSessionsCount GetWebSessionsCount() {
            return base.Channel.GetWebSessionsCount();
        }
        
        public long GetMonitoredUsers() {
            return base.Channel.GetMonitoredUsers();
        }
        
        public LANDETRO.WebMonitor.UI.Services.JustInTime.TopInfo GetTop(LANDETRO.WebMonitor.UI.Services.JustInTime.TopCriteria criteria, LANDETRO.WebMonitor.UI.Services.JustInTime.TopMetric metric) {
            return base.Channel.GetTop(criteria, metric);
        }
        
        public LANDETRO.WebMonitor.UI.Services.JustInTime.TopFilterRules GetTopBlockingRules() {
            return base.Channel.GetTopBlockingRules();
        }
        
        public LANDETRO.WebMonitor.UI.Services.JustInTime.SecurityStatus GetWebSecurityStatus() {
            return base.Channel.GetWebSecurityStatus();
        }
        
        public void SetTopCount(int count) {
            base.Channel.SetTopCount(count);
        }
        
        public LANDETRO.WebMonitor.UI.Services.JustInTime.LicensedEntityData[] GetLicensedUsers() {
            return base.Channel.GetLicensedUsers();
        }
    }
}
