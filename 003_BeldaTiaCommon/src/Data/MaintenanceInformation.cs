/*
 * Serializable maintenance status recording whether maintenance exists, whether it has expired,
 * and the expiration date, each set independently.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class MaintenanceInformation
    {
        [DataMember]
        public bool HasMaintenance;

        [DataMember]
        public bool IsExpired;

        [DataMember]
        public DateTime ExpirationDate;
    }
}
