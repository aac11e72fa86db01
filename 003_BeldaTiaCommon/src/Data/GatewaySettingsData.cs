using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// The gateway mode settings: whether it is on, the interfaces traffic comes in and goes out
    /// through, and the interceptor library.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class GatewaySettingsData
    {
        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public string IncomingInterface { get; set; }

        [DataMember]
        public string OutgoingInterface { get; set; }

        [DataMember]
        public string InterceptorDll { get; set; }
    }
}
