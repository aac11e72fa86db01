/*
 * Bundles a Version number with a list of AgentInfo entries for the data contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AgentsInfoData
    {
        [DataMember]
        public int Version;

        [DataMember]
        public List<AgentInfo> AgentsInfo;
    }
}
