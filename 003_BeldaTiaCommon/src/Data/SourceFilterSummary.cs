using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Holds number of users, groups and IPs for the source filters of a rule
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SourceFilterSummary
    {
        /// <summary>
        /// user filters count
        /// </summary>
        [DataMember(Order = 0)]
        public int UsersCount { get; set; }

        /// <summary>
        /// group filters count
        /// </summary>
        [DataMember(Order = 1)]
        public int GroupsCount { get; set; }

        /// <summary>
        /// IP filters count
        /// </summary>
        [DataMember(Order = 2)]
        public int IpsCount { get; set; }

        /// <summary>
        /// Excluded users count
        /// </summary>
        [DataMember(Order = 3)]
        public int ExcludedUsersCount { get; set; }

        /// <summary>
        /// Excluded groups count
        /// </summary>
        [DataMember(Order = 4)]
        public int ExcludedGroupsCount { get; set; }

        /// <summary>
        /// Excluded user IPs count
        /// </summary>
        [DataMember(Order = 5)]
        public int ExcludedUserIPsCount { get; set; }
    }
}
