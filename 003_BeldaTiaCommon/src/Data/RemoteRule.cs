/*
 * Generic rule subtype adding Windows identity sources and a version number; its members follow
 * the base rule's members when serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class RemoteRule : GenericRule
    {
        [DataMember]
        public List<WindowsIdentityFilter> Source { get; set; }

        [DataMember]
        public long Version { get; set; }
    }
}
