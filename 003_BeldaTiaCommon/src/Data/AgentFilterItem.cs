/*
 * Carries one agent's build, version, last request time and two further integers, Outdated and
 * Uptodate, as a data contract with no logic.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AgentFilterItem
    {
        // Build number of the agent
        [DataMember]
        public int Build { get; set; }

        // Agent version
        [DataMember]
        public int Version { get; set; }

        [DataMember]
        public int Outdated { get; set; }

        [DataMember]
        public int Uptodate { get; set; }

        // Agent last request date
        [DataMember]
        public DateTime LastRequest { get; set; }
    }
}
