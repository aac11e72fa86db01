using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{ 
    /// <summary>
    /// Numbers are persisted and sent; append only.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/WebMonitor/Services/")]
    public enum EntityType : int
    {
        [EnumMember]
        User = 0,

        [EnumMember]
        Site = 1,

        [EnumMember]
        Category = 2,

        [EnumMember]
        Domain = 3,

        [EnumMember]
        Policy = 4,

        [EnumMember]
        IP = 5,

        [EnumMember]
        FileType = 6,

        [EnumMember]
        Virus = 7,

        [EnumMember]
        Group = 8
    }
}
