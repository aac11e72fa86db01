using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Content of the remote filtering policies file together with its version, so a reader can
    /// tell whether the file has changed.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RemoteFilteringPolicyVersionAndData
    {
        [DataMember]
        public byte[] FileContent { get; set; }

        [DataMember]
        public long Version { get; set; }
    }
}
