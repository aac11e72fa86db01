using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace LANDETRO.WebMonitor.UI.Services.AgentsInformations
{
    [DataContract(Name = "SortColumns", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public enum SortColumns
    {
        [EnumMember]
        ID = 0,
        [EnumMember]
        Name = 1,
        [EnumMember]
        Time = 2,
        [EnumMember]
        User = 3,
        [EnumMember]
        IP = 4,
        [EnumMember]
        Bandwidth = 5,
        [EnumMember]
        Downloaded = 6,
        [EnumMember]
        Uploaded = 7,
        [EnumMember]
        SurfTime = 8,
        [EnumMember]
        HitsCount = 9,
        [EnumMember]
        UsersCount = 10,
        [EnumMember]
        BlockedHitsCount = 11,
        [EnumMember]
        SitesAccessedCount = 12,

        [EnumMember]
        Policy = 13,
        [EnumMember]
        PoliciesCount = 14,
        [EnumMember]
        PolicyType = 15,
        [EnumMember]
        BasicPolicyType = 16,
        [EnumMember]
        PolicyTypeFiltered = 17,
        [EnumMember]
        PolicyTypeSecurity = 18,
        [EnumMember]
        PolicyTypeDownload = 19,
        [EnumMember]
        PolicyAction = 20,
        [EnumMember]
        PolicyActionBlocked = 21,
        [EnumMember]
        PolicyActionLimited = 22,
        [EnumMember]
        PolicyActionWarned = 23,

        [EnumMember]
        InfectedCount = 24,
        [EnumMember]
        MaliciousCount = 25,
        [EnumMember]
        PhishingCount = 26,
        [EnumMember]
        ReputationIndex = 27,

        [EnumMember]
        FullUrl = 28,
        [EnumMember]
        URL = 29,
        [EnumMember]
        Datastamp = 30,
        [EnumMember]
        Quarantined = 31,
        [EnumMember]
        Security = 32,
        [EnumMember]
        Filter = 33,
        [EnumMember]
        Download = 34,
        [EnumMember]
        VirusName = 35,

        [EnumMember]
        StartTime = 36,
        [EnumMember]
        ThresholdType = 37,
        [EnumMember]
        CurrentThresholdValue = 38,
        [EnumMember]
        ThresholdValue = 39,
        [EnumMember]
        Version = 40,
        [EnumMember]
        LastRequest = 41
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "SortOrder", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SortOrder
    {
        [EnumMember]
        SortDefault = 0,
        [EnumMember]
        SortAscending = 1,
        [EnumMember]
        SortDescending = 2
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/", ConfigurationName = "AgentsInformations.IAgentsInfoService")]
    public interface IAgentsInfoService
    {
        [OperationContract(Action = "http://www.landetro.com/WebMonitor/Services/IAgentsInfoService/GetAgentsInfo", ReplyAction = "http://www.landetro.com/WebMonitor/Services/IAgentsInfoService/GetAgentsInfoResponse")]
        List<AgentInfo> GetAgentsInfo(AgentInfoColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo);

        [OperationContract(Action = "http://www.landetro.com/WebMonitor/Services/IAgentsInfoService/GetAgentsInfoCount", ReplyAction = "http://www.landetro.com/WebMonitor/Services/IAgentsInfoService/GetAgentsInfoCountResponse")]
        int GetAgentsInfoCount(AgentInfoColumnFilter columnFilter);

    }
}
