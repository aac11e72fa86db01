/*
 * Contract enum of entity kinds, from users and sites to traffic and action types, plus alias
 * spellings that map to the same numbers.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{ 
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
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
        Group = 8,

        [EnumMember]
        DnsBlackList = 9,

        [EnumMember]
        SearchEntity = 10,

        /// <summary>
        /// No member has 11, 16 or 17; casting such a number gives an unnamed value rather than an
        /// error.
        /// </summary>
        [EnumMember]
        Method = 12,

        [EnumMember]
        AnonymousUsers = 13,

        [EnumMember]
        Traffic = 14,

        [EnumMember]
        ActionType = 15,

        /// <summary>
        /// Users is 18 and separate from User, which is 0; the aliases USER, SpecificUser and
        /// Account all mean 0.
        /// </summary>
        [EnumMember]
        Users = 18,
        // Names read by the DAL; not on the wire.
        USER = User,
        SpecificUser = User,
        /// <summary>
        /// Default Enum.Parse is case-sensitive, so upper-case spellings work only through these
        /// aliases.
        /// </summary>
        SITE = Site,
        CATEGORY = Category,
        CATEGORIES = Category,
        Categories = Category,
        DOMAIN = Domain,
        DOMAINS = Domain,
        POLICY = Policy,
        Policies = Policy,
        ProtectionPolicy = Policy,
        PolicyType = Policy,
        IpAddress = IP,
        Computer = IP,
        MimeType = FileType,
        Realtype = FileType,
        Threat = Virus,
        ThreatName = Virus,
        // Name read by the alerting service.
        Account = User,
    }
}
