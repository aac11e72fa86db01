using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace LANDETRO.WebMonitor.UI.Services.AgentsInformations
{
    [DataContract(Name = "AgentInfoFilterGroupByColumn", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public enum AgentInfoFilterGroupByColumn
    {
        [EnumMember]
        Version
    }
}
