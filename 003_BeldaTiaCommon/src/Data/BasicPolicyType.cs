using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Numeric values are the wire format; append new policy kinds rather than reusing numbers.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BasicPolicyType : int
    {
        [EnumMember]
        Antiphishing = 0,

        [EnumMember]
        DownloadControl = 1,

        [EnumMember]
        WebFiltering = 2,

        [EnumMember]
        ScanEngines = 3,
        
        [EnumMember]
        Blacklist = 4,
        
        [EnumMember]
        WebBrowsing = 5,

        [EnumMember]
        InstantMessaging = 6,

        [EnumMember]
        StreamingMedia = 7,

        [EnumMember]
        GaldeRel = 8,

        [EnumMember]
        Unknown = 9,
        // Names read by the DAL; not on the wire.
        AntiPhishing = Antiphishing,
        AVBlacklist = Blacklist,
        AVScanEngines = ScanEngines,
        // Names read by the call-home telemetry.
        Virus = ScanEngines,
        Phishing = Antiphishing,
        // Names read by the alerting service.
        Antivirus = ScanEngines,
        Default = Unknown,
    }
}
