namespace LANDETRO.WebMonitor.UI.Services.WebInsights {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class WebInsightsServiceClient : System.ServiceModel.ClientBase<LANDETRO.WebMonitor.UI.Services.WebInsights.IWebInsightsService>, LANDETRO.WebMonitor.UI.Services.WebInsights.IWebInsightsService {
        
        public WebInsightsServiceClient() {
        }
        
        public WebInsightsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WebInsightsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WebInsightsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WebInsightsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public LANDETRO.WebMonitor.UI.Services.WebInsights.WebInsigthsResult CalculateValueNugget(LANDETRO.WebMonitor.UI.Services.WebInsights.WebInsightsType type, LANDETRO.WebMonitor.UI.Services.WebInsights.WebInsightsMetric metric, long[] userIds) {
            return base.Channel.CalculateValueNugget(type, metric, userIds);
        }
        
        public long CalculateAverage(LANDETRO.WebMonitor.UI.Services.WebInsights.WebInsightsType type, LANDETRO.WebMonitor.UI.Services.WebInsights.WebInsightsMetric metric, long[] userIds) {
            return base.Channel.CalculateAverage(type, metric, userIds);
        }
        
        public LANDETRO.WebMonitor.UI.Services.WebInsights.WebInsightsTrendData[] GetTrends(LANDETRO.WebMonitor.UI.Services.WebInsights.WebInsightsType type, LANDETRO.WebMonitor.UI.Services.WebInsights.WebInsightsMetric metric, long[] userIds) {
            return base.Channel.GetTrends(type, metric, userIds);
        }
        
        public LANDETRO.WebMonitor.UI.Services.WebInsights.TopUserResultData[] GetTopUsers(LANDETRO.WebMonitor.UI.Services.WebInsights.WebInsightsType type, LANDETRO.WebMonitor.UI.Services.WebInsights.WebInsightsMetric metric, int count, long[] userIds) {
            return base.Channel.GetTopUsers(type, metric, count, userIds);
        }
        
        public LANDETRO.WebMonitor.UI.Services.WebInsights.UnproductiveUserResultData[] GetTopUnproductiveUsers(LANDETRO.WebMonitor.UI.Services.WebInsights.WebInsightsType type, int count, long[] userIds) {
            return base.Channel.GetTopUnproductiveUsers(type, count, userIds);
        }
        
        public LANDETRO.WebMonitor.UI.Services.WebInsights.WebInsightsTrendData[] GetWeekReport(LANDETRO.WebMonitor.UI.Services.WebInsights.WebInsightsMetric metric, LANDETRO.WebMonitor.UI.Services.WebInsights.WeekReportType weekType, long[] userIds) {
            return base.Channel.GetWeekReport(metric, weekType, userIds);
        }
        
        public LANDETRO.WebMonitor.UI.Services.WebInsights.DateRange GetDateRange(LANDETRO.WebMonitor.UI.Services.WebInsights.WebInsightsType type) {
            return base.Channel.GetDateRange(type);
        }
    }
}
