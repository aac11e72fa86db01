namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Metrics shown in web insights; the order sets the serialized integer values.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum WebInsightsMetric
    {
        [EnumMember]
        Bandwidth,

        [EnumMember]
        Download,

        [EnumMember]
        Upload,

        [EnumMember]
        WebSecurityHits,

        [EnumMember]
        BlockedHits,

        [EnumMember]
        SurfTime,

        [EnumMember]
        Hits
    }
}
