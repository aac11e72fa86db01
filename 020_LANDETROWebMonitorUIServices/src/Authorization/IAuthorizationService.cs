#pragma warning disable 1591

namespace LANDETRO.WebMonitor.UI.Services.Authorization {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="Authorization.IAuthorizationService")]
    public interface IAuthorizationService {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAuthorizationService/GetAuthorizationRul" +
            "e", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAuthorizationService/GetAuthorizationRul" +
            "eResponse")]
        AuthorizationRule GetAuthorizationRule(LoginUserIdentity user);
    }
}

#pragma warning restore 1591
