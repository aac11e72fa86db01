using System.ServiceModel;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    /// <summary>
    /// Interface definition for IAuthorizationService
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]    
    public interface IAuthorizationService
    {
        /// <summary>
        /// Gets the authorization rule applying to the given user.
        /// </summary>
        /// <param name="user">The user (needs to have at least one of 'Domain', 'LocalGroup', 'Login type' filled in.</param>
        /// <returns></returns>
        [OperationContract]
        AuthorizationRule GetAuthorizationRule(LoginUserIdentity user);
    }    
}
