/*
 * Final actions with explicit values 0 to 3; None is 0 and is the value when unset.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum FinalAction
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Allow = 1,

        [EnumMember]
        Block = 2,

        [EnumMember]
        Warn = 3
    }
}
