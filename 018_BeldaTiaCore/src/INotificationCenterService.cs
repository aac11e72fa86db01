/*
 * Declares WCF operations that allow or deny temporary access for the entries in a notifications
 * center payload. Only the allow operation returns data, as a sequence of long and string pairs.
 */
using System.Collections.Generic;
using System.ServiceModel;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]   
    public interface INotificationCenterService
    {
        [OperationContract]
        IEnumerable<System.Tuple<long, string>> AllowTemporaryAccess(NotificationsCenterData notificationsData);

        [OperationContract]
        void DenyTemporaryAccess(NotificationsCenterData notificationsData);
    }
}
