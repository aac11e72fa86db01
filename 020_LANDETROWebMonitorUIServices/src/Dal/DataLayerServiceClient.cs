namespace LANDETRO.WebMonitor.UI.Services.Dal {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DataLayerServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.Dal.IDataLayerService>, LANDETRO.WebMonitor.UI.Services.Dal.IDataLayerService {
        
        public DataLayerServiceClient() {
        }
        
        public DataLayerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DataLayerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataLayerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataLayerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int GetCount(LANDETRO.WebMonitor.UI.Services.Dal.EntityType type, LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter) {
            return base.Channel.GetCount(type, filter);
        }
        
        public int GetHitsCount(LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter) {
            return base.Channel.GetHitsCount(filter);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Dal.EntityData> GetEntitiesStatistics(LANDETRO.WebMonitor.UI.Services.Dal.EntityType type, LANDETRO.WebMonitor.UI.Services.Dal.StatisticInfo info, LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter, LANDETRO.WebMonitor.UI.Services.Dal.PageInfo pageInfo, LANDETRO.WebMonitor.UI.Services.Dal.SortInfo sort) {
            return base.Channel.GetEntitiesStatistics(type, info, filter, pageInfo, sort);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Dal.WebRequestData> GetWebRequests(LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter, LANDETRO.WebMonitor.UI.Services.Dal.PageInfo pageInfo, LANDETRO.WebMonitor.UI.Services.Dal.SortInfo sort) {
            return base.Channel.GetWebRequests(filter, pageInfo, sort);
        }
        
        public LANDETRO.WebMonitor.UI.Services.Dal.EntityInfo GetEntityData(LANDETRO.WebMonitor.UI.Services.Dal.EntityType type, long id) {
            return base.Channel.GetEntityData(type, id);
        }
        
        public int GetSurfTime(LANDETRO.WebMonitor.UI.Services.Dal.EntityType type, LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter) {
            return base.Channel.GetSurfTime(type, filter);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Dal.ChartData> GetChartData(LANDETRO.WebMonitor.UI.Services.Dal.Metric metric, LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter, LANDETRO.WebMonitor.UI.Services.Dal.TimeScaleType chartType) {
            return base.Channel.GetChartData(metric, filter, chartType);
        }
        
        public long CalculateSum(LANDETRO.WebMonitor.UI.Services.Dal.Metric metric, LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter) {
            return base.Channel.CalculateSum(metric, filter);
        }
        
        public System.DateTime CalculatePeekDay(LANDETRO.WebMonitor.UI.Services.Dal.Metric metric, LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter) {
            return base.Channel.CalculatePeekDay(metric, filter);
        }
        
        public LANDETRO.WebMonitor.UI.Services.Dal.TopEntityData GetTopEntity(LANDETRO.WebMonitor.UI.Services.Dal.EntityType type, LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter) {
            return base.Channel.GetTopEntity(type, filter);
        }
        
        public int GetRank(LANDETRO.WebMonitor.UI.Services.Dal.EntityType type, LANDETRO.WebMonitor.UI.Services.Dal.Metric metric, LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter) {
            return base.Channel.GetRank(type, metric, filter);
        }
        
        public System.DateTime GetFirstHitTime(LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter) {
            return base.Channel.GetFirstHitTime(filter);
        }
        
        public System.DateTime GetLastHitTime(LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter) {
            return base.Channel.GetLastHitTime(filter);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Dal.EntityInfo> GetEntityList(LANDETRO.WebMonitor.UI.Services.Dal.EntityType type, System.Collections.Generic.List<string> names) {
            return base.Channel.GetEntityList(type, names);
        }
        
        public bool CreateDatabaseSchema(LANDETRO.WebMonitor.UI.Services.Dal.DatabaseSettings configuration) {
            return base.Channel.CreateDatabaseSchema(configuration);
        }
        
        public LANDETRO.WebMonitor.UI.Services.Dal.SchemaCheckResult CheckDatabaseVersion(LANDETRO.WebMonitor.UI.Services.Dal.DatabaseSettings configuration) {
            return base.Channel.CheckDatabaseVersion(configuration);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Dal.AlertLogData> GetAlerts(LANDETRO.WebMonitor.UI.Services.Dal.DateRange range, LANDETRO.WebMonitor.UI.Services.Dal.PageInfo pageInfo) {
            return base.Channel.GetAlerts(range, pageInfo);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Dal.EntityInfo> GetSearchEntityList(LANDETRO.WebMonitor.UI.Services.Dal.SearchEntityType type, System.Collections.Generic.List<string> names) {
            return base.Channel.GetSearchEntityList(type, names);
        }
        
        public int GetSearchCount(LANDETRO.WebMonitor.UI.Services.Dal.SearchEntityType type, LANDETRO.WebMonitor.UI.Services.Dal.SearchDataFilter filter) {
            return base.Channel.GetSearchCount(type, filter);
        }
        
        public int GetSearchHitsCount(LANDETRO.WebMonitor.UI.Services.Dal.SearchDataFilter filter) {
            return base.Channel.GetSearchHitsCount(filter);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Dal.SearchEntityData> GetSearchEntitiesStatistics(LANDETRO.WebMonitor.UI.Services.Dal.SearchEntityType entityType, LANDETRO.WebMonitor.UI.Services.Dal.SearchDataFilter filter, LANDETRO.WebMonitor.UI.Services.Dal.PageInfo pageInfo, LANDETRO.WebMonitor.UI.Services.Dal.SearchSort sort) {
            return base.Channel.GetSearchEntitiesStatistics(entityType, filter, pageInfo, sort);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Dal.ChartData> GetSearchChartData(LANDETRO.WebMonitor.UI.Services.Dal.SearchDataFilter filter, LANDETRO.WebMonitor.UI.Services.Dal.TimeScaleType chartType) {
            return base.Channel.GetSearchChartData(filter, chartType);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Dal.SearchRequestData> GetSearchRequests(LANDETRO.WebMonitor.UI.Services.Dal.SearchDataFilter filter, LANDETRO.WebMonitor.UI.Services.Dal.PageInfo pageInfo, LANDETRO.WebMonitor.UI.Services.Dal.SearchSort sort) {
            return base.Channel.GetSearchRequests(filter, pageInfo, sort);
        }
        
        public LANDETRO.WebMonitor.UI.Services.Dal.EntityInfo GetSearchEntityData(LANDETRO.WebMonitor.UI.Services.Dal.SearchEntityType type, int id) {
            return base.Channel.GetSearchEntityData(type, id);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Dal.ChartData> GetSecurityChartData(LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter, LANDETRO.WebMonitor.UI.Services.Dal.BasicPolicyType policyType, LANDETRO.WebMonitor.UI.Services.Dal.TimeScaleType chartType) {
            return base.Channel.GetSecurityChartData(filter, policyType, chartType);
        }
        
        public int CalculateSecurityCount(LANDETRO.WebMonitor.UI.Services.Dal.BasicPolicyType type, LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter) {
            return base.Channel.CalculateSecurityCount(type, filter);
        }
        
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Dal.VirusData> GetVirusStatistics(LANDETRO.WebMonitor.UI.Services.Dal.DataFilter filter, LANDETRO.WebMonitor.UI.Services.Dal.PageInfo pageInfo, LANDETRO.WebMonitor.UI.Services.Dal.SortInfo sortInfo) {
            return base.Channel.GetVirusStatistics(filter, pageInfo, sortInfo);
        }
    }
}
