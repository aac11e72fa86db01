/*
 * WCF contract that starts and stops redirection and checks the configured filters; each of its
 * three operations can report failure to the client as a ShieldExceptionFault.
 */
using System.ServiceModel;

using BeldaTia.Common.Data;

namespace BeldaTia.Core {
    [ServiceContract]
    public interface IBeldaTiaShieldControllerService {
        [OperationContract]
        [FaultContract(typeof(ShieldExceptionFault))]        
        void StartRedirection();

        [OperationContract]
        [FaultContract(typeof(ShieldExceptionFault))]
        void StopRedirection();

        [OperationContract]
        [FaultContract(typeof(ShieldExceptionFault))]
        bool CheckConfiguredFilters();
    }
}
