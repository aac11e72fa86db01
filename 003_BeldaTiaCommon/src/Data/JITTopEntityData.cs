using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// One named entry with its ranking value.
    /// </summary>
    [DataContract( Namespace="http://www.webmonitor-vendor.example/WebMonitor/Services/" )]
    public class JITTopEntityData
    {
        [DataMember]
        public string Name;

        [DataMember]
        public long Value;
    }
}
