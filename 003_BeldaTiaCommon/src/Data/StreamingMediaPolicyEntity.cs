using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Action of a streaming media policy for one media type.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class StreamingMediaPolicyEntity
    {
        /// <summary>
        /// Media type id, one of the file type ids.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public PolicyAction PolicyAction { get; set; }

        [DataMember]
        public StreamingMediaType Type { get; set; }
    }
}
