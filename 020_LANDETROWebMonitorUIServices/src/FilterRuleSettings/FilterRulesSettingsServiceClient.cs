/*
 * Acts as a client proxy for the filter-rule settings service. Each method forwards its arguments
 * to ClientBase's Channel and returns the service's answer as it is. The channel is created and
 * opened on first use of Channel, so the constructors only choose an endpoint. Nothing here
 * catches errors, so communication, timeout and fault exceptions reach the caller, and a client
 * whose channel has faulted must be aborted and replaced rather than reused.
 */
namespace LANDETRO.WebMonitor.UI.Services.FilterRuleSettings {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FilterRulesSettingsServiceClient : System.ServiceModel.ClientBase<IFilterRulesSettingsService>, IFilterRulesSettingsService {
        
        /// <summary>
        /// Uses the one endpoint configured for IFilterRulesSettingsService in the application
        /// configuration. Construction throws if there is no such endpoint or more than one.
        /// </summary>
        public FilterRulesSettingsServiceClient() {
        }
        
        /// <summary>
        /// Selects a named endpoint from configuration. The two overloads below keep that
        /// endpoint's binding but send to the given address instead.
        /// </summary>
        public FilterRulesSettingsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public FilterRulesSettingsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FilterRulesSettingsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Builds the endpoint entirely in code from the given binding and address, without reading
        /// configuration.
        /// </summary>
        public FilterRulesSettingsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Rule> GetRules() {
            // Each call is a blocking request and reply: it returns when the service answers or
            // throws once the binding's send timeout expires.
            return base.Channel.GetRules();
        }
        
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Rule GetRuleById(System.Guid id) {
            return base.Channel.GetRuleById(id);
        }
        
        /// <summary>
        /// Returns the service's bool as it arrives; this proxy gives no meaning to false.
        /// </summary>
        public bool DeleteRule(System.Guid id) {
            return base.Channel.DeleteRule(id);
        }
        
        public void AddOrUpdateRule(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Rule rule) {
            base.Channel.AddOrUpdateRule(rule);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ExtendedRuleInfo> GetRulesInfo() {
            return base.Channel.GetRulesInfo();
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.CategoryType> GetWebsiteContentCategories() {
            return base.Channel.GetWebsiteContentCategories();
        }
        
        /// <summary>
        /// Sends the whole id list in one call, keeping the ids in the order the caller placed
        /// them.
        /// </summary>
        public void ReorderRules(System.Collections.Generic.List<System.Guid> rulesIds) {
            base.Channel.ReorderRules(rulesIds);
        }
        
        public void AddOrUpdateLicenseExcepted(System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SourceFilter> sourceFilter) {
            base.Channel.AddOrUpdateLicenseExcepted(sourceFilter);
        }
        
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Rule GetLicenseExceptedRule() {
            return base.Channel.GetLicenseExceptedRule();
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.FilterRuleSummary> GetRulesSummary() {
            return base.Channel.GetRulesSummary();
        }
        
        public void AddTemporaryRule(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Rule rule) {
            base.Channel.AddTemporaryRule(rule);
        }
        
        public void UpdatePoliciesTimeStamp() {
            base.Channel.UpdatePoliciesTimeStamp();
        }
    }
}
