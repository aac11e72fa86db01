/*
 * Declares a single WCF operation that sends a patches notification email; it takes the message
 * body before the subject.
 */
using System.ServiceModel;

namespace BeldaTia.Core
{
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IEmailNotificationService
    {
        [OperationContract]
        void SendPatchesNotification(string messageBody, string subject);
    }
}
