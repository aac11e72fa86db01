using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{ 
    /// <summary>
    /// Same names as ActionType but sequential numbers, not flags; convert by name, not by value.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BlockActionType : int
    {
        [EnumMember]
        Blocked = 0,

        [EnumMember]
        Limited = 1,
        
        [EnumMember]
        Warned = 2,

        [EnumMember]
        WarnedAndContinue = 3,
        // Names read by the DAL; not on the wire.
        WarnedContinue = WarnedAndContinue,
        // Name read by the alerting service.
        WarnProceed = WarnedAndContinue,
    }
}
