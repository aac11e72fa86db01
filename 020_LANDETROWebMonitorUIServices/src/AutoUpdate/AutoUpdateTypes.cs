using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace LANDETRO.WebMonitor.UI.Services.AutoUpdate
{
    [DataContract(Name = "DaysOfTheWeek", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Flags]
    public enum DaysOfTheWeek : short
    {
        [EnumMember]
        Sunday = 1,
        [EnumMember]
        Monday = 2,
        [EnumMember]
        Tuesday = 4,
        [EnumMember]
        Wednesday = 8,
        [EnumMember]
        Thursday = 16,
        [EnumMember]
        Friday = 32,
        [EnumMember]
        Saturday = 64,
        [EnumMember]
        AllDays = 127,
        /// <summary>
        /// No day. Not a contract member: as a flags value, 0 travels as an empty list.
        /// </summary>
        None = 0,
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "EngineType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum EngineType
    {
        [EnumMember]
        BitDefender = 1,
        [EnumMember]
        AntiPhishing = 2,
        [EnumMember]
        Kaspersky = 3,
        [EnumMember]
        GaldeRel = 4,
        [EnumMember(Value = "BrightCloud")]
        Categorization = 5,
        [EnumMember(Value = "Patch")]
        PatchFiles = 6
    }
}
