namespace LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RemoteRulesSettingsServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.IRemoteRulesSettingsService>, LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.IRemoteRulesSettingsService {
        
        public RemoteRulesSettingsServiceClient() {
        }
        
        public RemoteRulesSettingsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RemoteRulesSettingsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RemoteRulesSettingsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RemoteRulesSettingsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.RemoteRule> GetRules() {
            return base.Channel.GetRules();
        }
        
        public LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.RemoteRule GetRuleById(System.Guid id) {
            return base.Channel.GetRuleById(id);
        }
        
        public bool DeleteRule(System.Guid id) {
            return base.Channel.DeleteRule(id);
        }
        
        public void AddOrUpdateRule(LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.RemoteRule rule) {
            base.Channel.AddOrUpdateRule(rule);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.RuleInfo> GetRulesInfo() {
            return base.Channel.GetRulesInfo();
        }
        
        public void ReorderRules(System.Collections.Generic.List<System.Guid> rulesIds) {
            base.Channel.ReorderRules(rulesIds);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.FilterRuleSummary> GetRulesSummary() {
            return base.Channel.GetRulesSummary();
        }
    }
}
