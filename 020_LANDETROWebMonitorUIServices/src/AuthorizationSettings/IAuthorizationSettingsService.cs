#pragma warning disable 1591

namespace LANDETRO.WebMonitor.UI.Services.AuthorizationSettings {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="AuthorizationSettings.IAuthorizationSettingsService")]
    public interface IAuthorizationSettingsService {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/GetAuthoriz" +
            "ationRulesSettings", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/GetAuthoriz" +
            "ationRulesSettingsResponse")]
        System.Collections.Generic.List<AuthorizationRuleSettings> GetAuthorizationRulesSettings();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/GetAuthoriz" +
            "ationRule", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/GetAuthoriz" +
            "ationRuleResponse")]
        AuthorizationRuleSettings GetAuthorizationRule(System.Guid id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/AddAuthoriza" +
            "tionRule", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/AddAuthoriza" +
            "tionRuleResponse")]
        void AddAuthorizationRule(AuthorizationRuleSettings authorizationRule);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/UpdateAutho" +
            "rizationRule", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/UpdateAutho" +
            "rizationRuleResponse")]
        void UpdateAuthorizationRule(AuthorizationRuleSettings authorizationRule);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/RemoveAutho" +
            "rizationRule", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/RemoveAutho" +
            "rizationRuleResponse")]
        void RemoveAuthorizationRule(System.Guid id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/SetAuthoriza" +
            "tionRuleState", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/SetAuthoriza" +
            "tionRuleStateResponse")]
        void SetAuthorizationRuleState(System.Guid id, bool flag);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/GetAuthenti" +
            "cationState", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/GetAuthenti" +
            "cationStateResponse")]
        bool GetAuthenticationState();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/SetAuthenti" +
            "cationState", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAuthorizationSettingsService/SetAuthenti" +
            "cationStateResponse")]
        void SetAuthenticationState(bool flag);
    }
}

#pragma warning restore 1591
