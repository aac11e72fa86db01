/*
 * Fourteen metrics numbered 0 to 13 in declaration order, from Bandwidth at 0 to ResponseCount at
 * 13. Bandwith and SecurityIssues carry no EnumMember and only reuse the values of Bandwidth (0)
 * and WebSecurityHits (3).
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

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
        Hits,

        [EnumMember]
        AvailabilityRate,

        [EnumMember]
        MeanConnectionTime,

        [EnumMember]
        MeanResponseTime,

        [EnumMember]
        MeanSessionResponseTime,

        [EnumMember]
        MeanDownloadTime,

        [EnumMember]
        MeanSessionLength,

        [EnumMember]
        ResponseCount,
        // Names read by the DAL; not on the wire.
        Bandwith = Bandwidth,
        SecurityIssues = WebSecurityHits,
    }
}
