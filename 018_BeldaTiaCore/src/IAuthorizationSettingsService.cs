using System;
using System.Collections.Generic;
using System.ServiceModel;
using BeldaTia.Common.Data;


namespace BeldaTia.Core
{
    /// <summary>
    /// Interface definition for IAuthorizationSettingsService
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IAuthorizationSettingsService
    {        
        /// <summary>
        /// Gets the authorization rules definition.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        IEnumerable<AuthorizationRuleSettings> GetAuthorizationRulesSettings();

        /// <summary>
        /// Get authorization rule 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [OperationContract]
        AuthorizationRuleSettings GetAuthorizationRule(Guid id);

        /// <summary>
        /// Add authorization rule 
        /// </summary>
        /// <param name="authorizationRule"></param>
        [OperationContract]
        void AddAuthorizationRule(AuthorizationRuleSettings authorizationRule);

        /// <summary>
        /// Update authorization rule 
        /// </summary>
        /// <param name="authorizationRule"></param>
        [OperationContract]
        void UpdateAuthorizationRule(AuthorizationRuleSettings authorizationRule);

        /// <summary>
        /// Remove authorization rule 
        /// </summary>
        /// <param name="id"></param>
        [OperationContract]
        void RemoveAuthorizationRule(Guid id);

        /// <summary>
        /// Set authorization rule state
        /// </summary>
        /// <param name="id"></param>
        /// <param name="flag"></param>
        [OperationContract]
        void SetAuthorizationRuleState(Guid id, bool flag);

        /// <summary>
        /// Gets the authentication state 
        /// </summary>        
        /// <returns>bool</returns>
        [OperationContract]
        bool GetAuthenticationState();

        /// <summary>
        /// Sets the authentication state 
        /// </summary>        
        /// <param name="flag"></param>        
        [OperationContract]
        void SetAuthenticationState(bool flag);
    } 
}
