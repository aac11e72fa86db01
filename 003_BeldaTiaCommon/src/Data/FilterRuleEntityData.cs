/*
 * Serializable per-rule statistics holding a name, hit count, activation time and enabled flag, as
 * public fields in default serializer order.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class FilterRuleEntityData
    {
        [DataMember]
        public string Name;

        [DataMember]
        public long Hits;

        [DataMember]
        public DateTime ActiveSince;

        [DataMember]
        public bool IsEnabled;
    }
}
