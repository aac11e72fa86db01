/*
 * Serializable session counters for current, total and peak sessions, stamped with the time they
 * were taken, held as public fields.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebSessionsCount
    {
        [DataMember]
        public long Current;

        [DataMember]
        public long Total;

        [DataMember]
        public long Peak;

        [DataMember]
        public DateTime TimeStamp;
    }
}
