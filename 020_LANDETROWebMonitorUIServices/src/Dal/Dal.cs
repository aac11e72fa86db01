#pragma warning disable 1591

namespace LANDETRO.WebMonitor.UI.Services.Dal {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActionAlertType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum ActionAlertType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedCategoriesAlertSettings = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessedCategoriesAlertSettings = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WarnedAndProceededAnywayAlertSettings = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BandwithAlertSettings = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BandwithCategoriesAlertSettings = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BandwithContentTypesAlertSettings = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SecurityAlertSettings = 6,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActionType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.FlagsAttribute()]
    public enum ActionType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Allowed = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Blocked = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Limited = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Warned = 8,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WarnedAndContinue = 16,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 32,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllBlocked = 64,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthentificationType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum AuthentificationType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WindowsAuthentification = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQLServerAuthentification = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirebirdAuthentification = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BandwidthConstraints", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum BandwidthConstraints {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoConstraints = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DownloadOnly = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UploadOnly = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BasicPolicyType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum BasicPolicyType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Antiphishing = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DownloadControl = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebFiltering = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ScanEngines = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Blacklist = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebBrowsing = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InstantMessaging = 6,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StreamingMedia = 7,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GaldeRel = 8,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DatabaseType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum DatabaseType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Firebird = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MsSql = 1,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum EntityType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        User = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Site = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Category = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Domain = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Policy = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IP = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileType = 6,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Virus = 7,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="Dal.IDataLayerService")]
    public interface IDataLayerService {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetCount", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetCountResponse")]
        int GetCount(EntityType type, DataFilter filter);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetHitsCount", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetHitsCountRespons" +
            "e")]
        int GetHitsCount(DataFilter filter);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetEntitiesStatistics", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetEntitiesStatisticsRes" +
            "ponse")]
        System.Collections.Generic.List<EntityData> GetEntitiesStatistics(EntityType type, StatisticInfo info, DataFilter filter, PageInfo pageInfo, SortInfo sort);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetWebRequests", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetWebRequestsResp" +
            "onse")]
        System.Collections.Generic.List<WebRequestData> GetWebRequests(DataFilter filter, PageInfo pageInfo, SortInfo sort);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetEntityData", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetEntityDataRespon" +
            "se")]
        LANDETRO.WebMonitor.UI.Services.Dal.EntityInfo GetEntityData(EntityType type, long id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSurfTime", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSurfTimeRespon" +
            "se")]
        int GetSurfTime(EntityType type, DataFilter filter);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetChartData", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetChartDataRespons" +
            "e")]
        System.Collections.Generic.List<ChartData> GetChartData(Metric metric, DataFilter filter, TimeScaleType chartType);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/CalculateSum", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/CalculateSumRes" +
            "ponse")]
        long CalculateSum(Metric metric, DataFilter filter);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/CalculatePeekDay", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/CalculatePeekDay" +
            "Response")]
        System.DateTime CalculatePeekDay(Metric metric, DataFilter filter);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetTopEntity", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetTopEntityResp" +
            "onse")]
        LANDETRO.WebMonitor.UI.Services.Dal.TopEntityData GetTopEntity(EntityType type, DataFilter filter);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetRank", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetRankRespo" +
            "nse")]
        int GetRank(EntityType type, Metric metric, DataFilter filter);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetFirstHitTime", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetFirstHitTime" +
            "Response")]
        System.DateTime GetFirstHitTime(DataFilter filter);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetLastHitTime", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetLastHitTimeRes" +
            "ponse")]
        System.DateTime GetLastHitTime(DataFilter filter);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetEntityList", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetEntityListRes" +
            "ponse")]
        System.Collections.Generic.List<EntityInfo> GetEntityList(EntityType type, System.Collections.Generic.List<string> names);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/CreateDatabaseSchema", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/CreateDatabaseSc" +
            "hemaResponse")]
        bool CreateDatabaseSchema(LANDETRO.WebMonitor.UI.Services.Dal.DatabaseSettings configuration);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/CheckDatabaseVersion", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/CheckDatabaseVe" +
            "rsionResponse")]
        LANDETRO.WebMonitor.UI.Services.Dal.SchemaCheckResult CheckDatabaseVersion(LANDETRO.WebMonitor.UI.Services.Dal.DatabaseSettings configuration);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetAlerts", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetAlertsRespon" +
            "se")]
        System.Collections.Generic.List<AlertLogData> GetAlerts(DateRange range, PageInfo pageInfo);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSearchEntityList", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSearchEntityLi" +
            "stResponse")]
        System.Collections.Generic.List<EntityInfo> GetSearchEntityList(SearchEntityType type, System.Collections.Generic.List<string> names);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSearchCount", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSearchCountRespo" +
            "nse")]
        int GetSearchCount(SearchEntityType type, SearchDataFilter filter);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSearchHitsCount", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSearchHitsCoun" +
            "tResponse")]
        int GetSearchHitsCount(SearchDataFilter filter);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSearchEntitiesStatist" +
            "ics", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSearchEntitiesStatist" +
            "icsResponse")]
        System.Collections.Generic.List<SearchEntityData> GetSearchEntitiesStatistics(SearchEntityType entityType, SearchDataFilter filter, PageInfo pageInfo, SearchSort sort);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSearchChartData", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSearchChartDat" +
            "aResponse")]
        System.Collections.Generic.List<ChartData> GetSearchChartData(SearchDataFilter filter, TimeScaleType chartType);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSearchRequests", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSearchRequests" +
            "Response")]
        System.Collections.Generic.List<SearchRequestData> GetSearchRequests(SearchDataFilter filter, PageInfo pageInfo, SearchSort sort);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSearchEntityData", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSearchEntity" +
            "DataResponse")]
        LANDETRO.WebMonitor.UI.Services.Dal.EntityInfo GetSearchEntityData(SearchEntityType type, int id);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSecurityChartData", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetSecurityChart" +
            "DataResponse")]
        System.Collections.Generic.List<ChartData> GetSecurityChartData(DataFilter filter, BasicPolicyType policyType, TimeScaleType chartType);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/CalculateSecurityCount", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/CalculateSecur" +
            "ityCountResponse")]
        int CalculateSecurityCount(BasicPolicyType type, DataFilter filter);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetVirusStatistics", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataLayerService/GetVirusStatisti" +
            "csResponse")]
        System.Collections.Generic.List<VirusData> GetVirusStatistics(DataFilter filter, PageInfo pageInfo, SortInfo sortInfo);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Metric", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum Metric {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hits = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedHits = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bandwidth = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Download = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Upload = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SurfTime = 5,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PolicyType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum PolicyType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Filter = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Security = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Download = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SchemaCheckResult", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum SchemaCheckResult {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Valid = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotPresent = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Different = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConnectFailed = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidDatabase = 4,
    }
}

#pragma warning restore 1591
