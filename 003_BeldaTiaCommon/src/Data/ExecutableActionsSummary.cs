/*
 * Serializable pair of flags reporting whether admin and breacher notifications are active; Order
 * serializes the admin flag first.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class ExecutableActionsSummary
    {
        [DataMember(Order = 0)]
        public bool IsAdminNotificationActive { get; set; }

        [DataMember(Order = 1)]
        public bool IsBreacherNotificationActive { get; set; }
    }
}
