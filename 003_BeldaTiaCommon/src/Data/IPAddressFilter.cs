/*
 * Source filter holding one address-or-range string and an exclusion flag; the string's format is
 * not checked here.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class IPAddressFilter : SourceFilter
    {
        [DataMember(Order = 0)]
        public string AddressOrRange { get; set; }

        [DataMember(Order = 1)]
        public bool IsExcluded { get; set; }
    }

}
