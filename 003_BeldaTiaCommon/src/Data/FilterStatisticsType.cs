/*
 * Counters of filter statistics: request and scan counts, then blocked and quarantined counts per
 * filter kind and in total.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
        [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]  
        public enum FilterStatisticsType : int
        {
            /// <summary>
            /// Numbering starts at 6, so 0 names no member; blocked and quarantined kinds alternate
            /// from 8 to 13.
            /// </summary>
            [EnumMember]
            HttpRequestsCount = 6,

            [EnumMember]
            AVScansCount = 7,

            [EnumMember]
            BlockedWFPRequests = 8,

            [EnumMember]
            QuarantinedWFPRequests = 9,

            [EnumMember]
            BlockedAVPRequests = 10,

            [EnumMember]
            QuarantinedAVPRequests = 11,

            [EnumMember]
            BlockedDCPRequests = 12,

            [EnumMember]
            QuarantinedDCPRequests = 13,

            /// <summary>
            /// APE and TT have only a blocked counter.
            /// </summary>
            [EnumMember]
            BlockedAPERequests = 14,

            [EnumMember]
            AllBlockedRequests = 15,

            [EnumMember]
            AllQuarantinedRequests = 16,

            [EnumMember]
            BlockedTTRequests = 17
        }
}
