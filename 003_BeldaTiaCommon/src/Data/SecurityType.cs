namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Kind of security threat being recorded.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SecurityType
    {
        [EnumMember]
        Malicious,

        [EnumMember]
        Infected,
        // Names read by the DAL; not on the wire.
        Application = Infected,
        Website = Malicious,
    }
}
