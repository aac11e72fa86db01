#pragma warning disable 1591

namespace LANDETRO.WebMonitor.UI.Services.ConnectionService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FilterStatisticsType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum FilterStatisticsType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HttpRequestsCount = 6,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AVScansCount = 7,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedWFPRequests = 8,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuarantinedWFPRequests = 9,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedAVPRequests = 10,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuarantinedAVPRequests = 11,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedDCPRequests = 12,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QuarantinedDCPRequests = 13,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedAPERequests = 14,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllBlockedRequests = 15,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllQuarantinedRequests = 16,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedTTRequests = 17,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="ConnectionService.IConnectionService")]
    public interface IConnectionService {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IConnectionService/GetConnections", ReplyAction="http://www.landetro.com/WebMonitor/Services/IConnectionService/GetConnectionsResp" +
            "onse")]
        System.Collections.Generic.List<ConnectionData> GetConnections(System.TimeSpan interval);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IConnectionService/KillActiveConnection" +
            "", ReplyAction="http://www.landetro.com/WebMonitor/Services/IConnectionService/KillActiveConnectionRes" +
            "ponse")]
        bool KillActiveConnection(uint killPass, uint killID);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IConnectionService/GetFilterStatistics", ReplyAction="http://www.landetro.com/WebMonitor/Services/IConnectionService/GetFilterStatisticsRes" +
            "ponse")]
        uint GetFilterStatistics(FilterStatisticsType type);
    }
}

#pragma warning restore 1591
