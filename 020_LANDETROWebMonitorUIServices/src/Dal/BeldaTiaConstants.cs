/*
 * Defines the enums the UI exchanges with the data services to choose sort order, sort column,
 * time scale, chart statistic and search-term views. Each is a WCF data contract, so values cross
 * the wire by member name, and only members marked EnumMember can be serialized; every member here
 * carries that mark. All but the last share one contract namespace. The search entity enum instead
 * uses the default data contract namespace built from a different CLR namespace, and it has to
 * match the service's own type for both sides to agree.
 */
#region Using Directives

using System.Runtime.Serialization;

#endregion

namespace LANDETRO.WebMonitor.UI.Services.Dal
{
    /// <summary>
    /// SortDefault is the first member and so has value 0, which makes it what an unset field or
    /// default(SortOrder) holds.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SortOrder
    {
        [EnumMember]
        SortDefault,
        [EnumMember]
        SortAscending,
        [EnumMember]
        SortDescending
    }

    /// <summary>
    /// Members take implicit values from 0 upward in declaration order. The wire carries names, but
    /// inserting a member above others would shift the numbers seen by any code that casts them.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SortColumns
    {
        [EnumMember]
        ID,
        [EnumMember]
        Name,
        [EnumMember]
        Time,
        [EnumMember]
        User,
        [EnumMember]
        IP,
        [EnumMember]
        Bandwidth,
        [EnumMember]
        Downloaded,
        [EnumMember]
        Uploaded,
        [EnumMember]
        SurfTime,
        [EnumMember]
        HitsCount,
        [EnumMember]
        UsersCount,
        [EnumMember]
        BlockedHitsCount,
        [EnumMember]
        SitesAccessedCount,
        [EnumMember]
        Policy,
        [EnumMember]
        PoliciesCount,
        [EnumMember]
        PolicyType,
        [EnumMember]
        BasicPolicyType,
        [EnumMember]
        PolicyTypeFiltered,
        [EnumMember]
        PolicyTypeSecurity,
        [EnumMember]
        PolicyTypeDownload,
        [EnumMember]
        PolicyAction,
        [EnumMember]
        PolicyActionBlocked,
        [EnumMember]
        PolicyActionLimited,
        [EnumMember]
        PolicyActionWarned,
        [EnumMember]
        InfectedCount,
        [EnumMember]
        MaliciousCount,
        [EnumMember]
        PhishingCount,
        [EnumMember]
        ReputationIndex,
        [EnumMember]
        URL,
        [EnumMember]
        Datastamp,
        [EnumMember]
        Quarantined,
        [EnumMember]
        Security,
        [EnumMember]
        Filter,
        [EnumMember]
        Download,
        [EnumMember]
        VirusName,
        [EnumMember]
        StartTime
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum TimeScaleType
    {
        [EnumMember]
        Hour,
        [EnumMember]
        Day,
        [EnumMember]
        Week,
        [EnumMember]
        Month,
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum StatisticInfo
    {
        [EnumMember]
        Bandwidth,
        [EnumMember]
        Activity,
        [EnumMember]
        BlockedPolicy,
        [EnumMember]
        BlockedAction,
        [EnumMember]
        BlockedPolicyType,
        [EnumMember]
        Security,
    }

    /// <summary>
    /// The explicit Name equals the type name, so it pins the contract name even if the C# enum is
    /// renamed.
    /// </summary>
    [DataContract(Name = "SearchSortColumn", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SearchSortColumn
    {
        [EnumMember]
        Name,
        [EnumMember]
        HitsCount,
        [EnumMember]
        TermCount,
        [EnumMember]
        EngineCount,
        [EnumMember]
        UserCount,
        [EnumMember]
        SearchTerm,
        [EnumMember]
        Datastamp,
        [EnumMember]
        User,
        [EnumMember]
        SearchEngine,
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/BeldaTia.Common.Data")]
    public enum SearchEntityType
    {
        [EnumMember]
        SearchTerm,
        [EnumMember]
        Engine,
        [EnumMember]
        User,
        [EnumMember]
        SearchTermLog
    }
}
