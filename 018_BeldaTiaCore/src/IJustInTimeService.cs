using System.Collections.Generic;
using System.ServiceModel;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    /// <summary>
    /// Declares WCF query operations for current monitoring data: bandwidth, web session counts,
    /// monitored users, top lists by criteria and metric, top blocking rules, security status and
    /// licensed users. It also has one setter, SetTopCount.
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IJustInTimeService
    {
        [OperationContract]
        BandwidthDataInfo GetBandwidthDataInfo();

        [OperationContract]
        WebSessionsCount GetWebSessionsCount();

        [OperationContract]
        long GetMonitoredUsers();

        [OperationContract]
        TopInfo GetTop(TopCriteria criteria, TopMetric metric);

        [OperationContract]
        TopFilterRules GetTopBlockingRules();

        [OperationContract]
        SecurityStatus GetWebSecurityStatus();

        [OperationContract]
        void SetTopCount(int count);

        [OperationContract]
        IEnumerable<LicensedEntityData> GetLicensedUsers();
    }
}
