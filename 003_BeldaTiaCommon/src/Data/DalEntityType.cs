/*
 * Data contract enum of sixteen entity kinds with implicit values 0 to 15 in declaration order, so
 * Website is 0 and Metadata is 15. Inserting a member anywhere but the end shifts the numbers of
 * every member after it.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DalEntityType
    {
        [EnumMember]
        Website,

        [EnumMember]
        WebCategory,

        [EnumMember]
        Application,

        [EnumMember]
        AppCategory,

        [EnumMember]
        AllRequests,

        [EnumMember]
        AllCategories,

        [EnumMember]
        User,

        [EnumMember]
        Domain,

        [EnumMember]
        Policy,

        [EnumMember]
        FileType,

        [EnumMember]
        Virus,

        [EnumMember]
        Group,

        [EnumMember]
        Protocol,

        [EnumMember]
        IPAddresses,

        [EnumMember]
        ComputerName,

        [EnumMember]
        Metadata,
    }
}
