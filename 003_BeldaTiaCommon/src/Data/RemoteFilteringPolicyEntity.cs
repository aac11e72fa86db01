using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Action of a remote filtering policy for one category.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RemoteFilteringPolicyEntity
    {
        [DataMember]
        public Category Value { get; set; }

        [DataMember]
        public RemoteFilteringPolicyAction PolicyAction { get; set; }
    }
}
