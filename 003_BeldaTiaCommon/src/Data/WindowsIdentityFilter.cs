/*
 * Source filter identifying a Windows account by SID and name with an exclusion flag; the user and
 * group filters derive from it without adding members.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class WindowsIdentityFilter : SourceFilter
    {
        [DataMember(Order = 0)]
        public string Sid { get; set; }

        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public bool IsExcluded { get; set; }
    }
}
