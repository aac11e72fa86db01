/*
 * Data contract enum of size units KB, MB and GB, numbered 0 to 2 in declaration order.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BandwithDataUnits
    {
        [EnumMember]
        KB,

        [EnumMember]
        MB,

        [EnumMember]
        GB,
    }
}
