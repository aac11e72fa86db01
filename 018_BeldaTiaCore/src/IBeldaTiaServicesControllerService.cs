/*
 * WCF contract for administering the product's services: checking that given credentials belong to
 * an administrator, setting service credentials, enabling a service privilege for a user, and
 * restarting one or all services.
 */
using System.ServiceModel;

using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Core {
    [ServiceContract]
    public interface IBeldaTiaServicesControllerService {
        /// <summary>
        /// A failed check reaches the client as one of three typed faults: not an administrator,
        /// user not found, or wrong password.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UserNotAdministratorFault))]
        [FaultContract(typeof(UserNotFoundFault))]
        [FaultContract(typeof(WrongPasswordFault))]
        void ValidateAdminCredentials(Credentials user);

        [OperationContract]
        void RestartService(BeldaTiaService service);

        [OperationContract]
        void EnableServicePrivilege(Credentials user);

        [OperationContract]
        void SetServicesCredentials(Credentials credentials);

        [OperationContract]
        void RestartServices();
    }
}
