/*
 * Define the serializable shapes of web policies. These cover a policy's identity and flags, the
 * users it covers, whitelist and blacklist site lists, and temporary whitelist grants that pair a
 * user with a URL and an end time. They also cover violation notice settings and browsing limits,
 * each given as a value with a unit and a period. The types hold no logic and are built by nesting
 * one in another; UserEntity recurs in several of them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class PolicySettingsInformation
	{
		[DataMember] public Guid ID;
		[DataMember] public string Name;
		[DataMember] public bool IsActive;
		[DataMember] public bool IsDefault;
		[DataMember] public int Order;
		/// <summary>
		/// Any of these IEnumerable members may arrive null, so a reader checks before enumerating.
		/// </summary>
		[DataMember] public IEnumerable<UserEntity> Users;
	}

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class UserEntity
    {
        [DataMember] public UserEntityType EntityType;
        /// <summary>
        /// Value is plain text whose meaning depends on EntityType; nothing here checks it.
        /// </summary>
        [DataMember] public string Value;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class TemporaryPolicyData
    {
        [DataMember] public DateTime EndTime;
        [DataMember] public string URL;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class TemporaryWhitelistData
    {
        [DataMember] public UserEntity User;
        /// <summary>
        /// One entry pairs one user with one time-limited URL, so several grants for a user need
        /// several entries.
        /// </summary>
        [DataMember] public TemporaryPolicyData Data;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WhitelistPolicyData
    {
        /// <summary>
        /// Temporary grants sit beside the fixed Websites list rather than inside it.
        /// </summary>
        [DataMember] public IEnumerable<TemporaryWhitelistData> TemporaryData;
        [DataMember] public IEnumerable<string> Websites;
        [DataMember] public IEnumerable<UserEntity> Users;
    }


    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BlacklistPolicyData
    {
        [DataMember] public IEnumerable<string> Websites;
        [DataMember] public IEnumerable<UserEntity> Users;
    }

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class PolicyViolationNotificationData
	{
		[DataMember] public bool NotifyAdministrators;
		[DataMember] public bool NotifyUsers;
		[DataMember] public string AdminMessage;
		[DataMember] public string UserMessage;
		/// <summary>
		/// Addresses are plain strings with no format check, and the list is kept whether or not
		/// NotifyAdministrators is set.
		/// </summary>
		[DataMember] public IEnumerable<string> AdminNotificationEmails;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class BasePolicyData
	{
		[DataMember] public Guid ID;
		[DataMember] public bool IsDefault;
		[DataMember] public bool IsActive;
		[DataMember] public string Name;
		[DataMember] public string Description;
		[DataMember] public IEnumerable<UserEntity> Users;
		[DataMember] public PolicyViolationNotificationData PolicyViolationNotification;
	}

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BrowsingPolicyFilterData
    {
        /// <summary>
        /// Value has meaning only together with Units and Period; the same shape, with data units
        /// instead of time units, is used for downloads below.
        /// </summary>
        [DataMember] public long Value;
        [DataMember] public BrowsingPolicyTimeUnits Units;
        [DataMember] public BrowsingPolicyTimePeriod Period;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BrowsingPolicyDownloadData
    {
        [DataMember] public long Value;
        [DataMember] public BrowsingPolicyDataUnits Units;
        [DataMember] public BrowsingPolicyTimePeriod Period;
    }
}
