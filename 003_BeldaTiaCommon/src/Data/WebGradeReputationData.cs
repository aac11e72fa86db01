using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Reputation blocking of a filtering policy and the reputation index it compares against.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebGradeReputationData
    {
        [DataMember]
        public bool EnableBlocking { get; set; }

        [DataMember]
        public int ThresholdIndex { get; set; }
    }
}
