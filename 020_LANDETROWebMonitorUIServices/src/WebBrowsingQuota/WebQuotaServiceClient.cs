using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota
{
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/", ConfigurationName = "WebBrowsingQuota.IWebQuotaService")]
    public interface IWebQuotaService
    {
        [OperationContract(Action = "http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetQuotaItems", ReplyAction = "http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetQuotaItemsResponse")]
        List<QuotaItem> GetQuotaItems(QuotaColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo);

        [OperationContract(Action = "http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetQuotaItemsCount", ReplyAction = "http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetQuotaItemsCountResponse")]
        int GetQuotaItemsCount(QuotaColumnFilter columnFilter);

        [OperationContract(Action="http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetFilterItems", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetFilterItemsResponse")]
        List<QuotaFilterItem> GetFilterItems(QuotaColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo, QuotaFilterGroupByColumn groupByColumn);

        [OperationContract(Action="http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetFilterItemsCount", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebQuotaService/GetFilterItemsCountResponse")]
        int GetFilterItemsCount(QuotaColumnFilter columnFilter, QuotaFilterGroupByColumn groupByColumn);
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class WebQuotaServiceClient : ClientBase<IWebQuotaService>, IWebQuotaService
    {
        public WebQuotaServiceClient()
        {
        }

        public WebQuotaServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public WebQuotaServiceClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public WebQuotaServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public WebQuotaServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public List<QuotaItem> GetQuotaItems(QuotaColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo)
        {
            return Channel.GetQuotaItems(columnFilter, pageInfo, sortInfo);
        }

        public int GetQuotaItemsCount(QuotaColumnFilter columnFilter)
        {
            return Channel.GetQuotaItemsCount(columnFilter);
        }

        public List<QuotaFilterItem> GetFilterItems(QuotaColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo, QuotaFilterGroupByColumn groupByColumn)
        {
            return Channel.GetFilterItems(columnFilter, pageInfo, sortInfo, groupByColumn);
        }

        public int GetFilterItemsCount(QuotaColumnFilter columnFilter, QuotaFilterGroupByColumn groupByColumn)
        {
            return Channel.GetFilterItemsCount(columnFilter, groupByColumn);
        }
    }
}
