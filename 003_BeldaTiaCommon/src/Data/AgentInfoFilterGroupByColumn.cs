/*
 * Data contract enum with one member, Version, serialized by its member name.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum AgentInfoFilterGroupByColumn
    {
        [EnumMember]
        Version
    }
}
