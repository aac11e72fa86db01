namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Filters results to applications, websites or both.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DataType
    {
        [EnumMember]
        All,

        [EnumMember]
        Applications,

        [EnumMember]
        WebSites,
        // Names read by the DAL; not on the wire.
        Infected = Applications,
        Mature = WebSites,
    }
}
