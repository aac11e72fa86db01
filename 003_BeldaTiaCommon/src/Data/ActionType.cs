/*
 * Flag values for request actions. Each marked member is its own power of two, 1 to 8192, so
 * values combine with OR; for example, Blocked | Warned is 10. The aliases reuse those bits.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [Flags, DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ActionType : int
    {
        /// <summary>
        /// None is zero, and so are its aliases NotLogged and Undefined. HasFlag with any of them
        /// is true for every value, so test for no action by comparing with zero.
        /// </summary>
        [EnumMember]
        None = 0,

        [EnumMember]
        Allowed = 1,

        [EnumMember]
        Blocked = 2,

        [EnumMember]
        Limited = 4,

        [EnumMember]
        Warned = 8,

        [EnumMember]
        WarnedAndContinue = 16,

        [EnumMember]
        All = 32,

        [EnumMember]
        AllBlocked = 64,

        [EnumMember]
        BYTES_TRANSFFERED = 128,

        [EnumMember]
        POLICY = 256,

        [EnumMember]
        Total = 512,

        [EnumMember]
        Category = 1024,

        [EnumMember]
        Virus = 2048,

        [EnumMember]
        Infected = 4096,

        [EnumMember]
        Malicious = 8192,
        // Names read by the DAL; not on the wire.
        Hit = Allowed,
        Allow = Allowed,
        Pass = Allowed,
        Ok = Allowed,
        Block = Blocked,
        WarnedContinue = WarnedAndContinue,
        AllAction = All,
        AllBlockedAction = AllBlocked,
        BlockedOnly = AllBlocked,
        NotLogged = None,
        // Name read by the Reporter.
        Undefined = None,
    }
}
