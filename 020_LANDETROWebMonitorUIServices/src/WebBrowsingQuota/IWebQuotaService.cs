namespace LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota
{
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Collections.Generic;


    [ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="WebBrowsingQuota.IWebQuotaService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IWebQuotaService
    {
        [OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetQuotaItems", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetQuotaItemsResponse")]
        System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.QuotaItem> GetQuotaItems(LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.QuotaColumnFilter columnFilter, LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.PageInfo pageInfo, LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.SortInfo sortInfo);

        [OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetQuotaItemsCount", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetQuotaItemsCountResponse")]
        int GetQuotaItemsCount(LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.QuotaColumnFilter columnFilter);

        [OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetFilterItems", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetFilterItemsResponse")]
        System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.QuotaFilterItem> GetFilterItems(LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.QuotaColumnFilter columnFilter, LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.PageInfo pageInfo, LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.SortInfo sortInfo, LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.QuotaFilterGroupByColumn groupByColumn);

        [OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetFilterItemsCount", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetFilterItemsCountResponse")]
        int GetFilterItemsCount(LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.QuotaColumnFilter columnFilter, LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.QuotaFilterGroupByColumn groupByColumn);
    }



    [System.Runtime.Serialization.DataContractAttribute(Name="QuotaFilterGroupByColumn", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum QuotaFilterGroupByColumn : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserName = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThresholdType = 1,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="SortColumns", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum SortColumns : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ID = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Name = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Time = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        User = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IP = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bandwidth = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Downloaded = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Uploaded = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SurfTime = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HitsCount = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UsersCount = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedHitsCount = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SitesAccessedCount = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Policy = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PoliciesCount = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PolicyType = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BasicPolicyType = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PolicyTypeFiltered = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PolicyTypeSecurity = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PolicyTypeDownload = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PolicyAction = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PolicyActionBlocked = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PolicyActionLimited = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PolicyActionWarned = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InfectedCount = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaliciousCount = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PhishingCount = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReputationIndex = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FullUrl = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        URL = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Datastamp = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Quarantined = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Security = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Filter = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Download = 34,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirusName = 35,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StartTime = 36,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThresholdType = 37,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CurrentThresholdValue = 38,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThresholdValue = 39,
    }
}
