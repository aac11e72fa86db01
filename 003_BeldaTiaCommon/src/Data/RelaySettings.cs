using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// The relay that requests are forwarded through: its host name, port and whether it is used.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RelaySettings
    {
        [DataMember]
        public string RelayName { get; set; }

        [DataMember]
        public int RelayPort { get; set; }

        [DataMember]
        public bool RelayIsEnabled { get; set; }
    }
}
