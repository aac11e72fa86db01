/*
 * Exposes over WCF the paged browsing of web quota items. Items are listed and counted under a
 * QuotaColumnFilter. Filter items are grouped by a QuotaFilterGroupByColumn, and each list method
 * takes PageInfo and SortInfo while its count method takes the same filter.
 */
namespace BeldaTia.Core
{
    #region Using Directives

    using System.Collections.Generic;
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    #endregion

    /// <summary>
    ///     Defines the Web Quota service interface.
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IWebQuotaService
    {
        [OperationContract]
        IEnumerable<QuotaItem> GetQuotaItems(QuotaColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo);

        [OperationContract]
        int GetQuotaItemsCount(QuotaColumnFilter columnFilter);

        /// <summary>
        /// GetFilterItems also appears on the quarantine contract, and WCF keeps operation names
        /// per contract, so the two do not clash.
        /// </summary>
        [OperationContract]
        IEnumerable<QuotaFilterItem> GetFilterItems(
            QuotaColumnFilter columnFilter,
            PageInfo pageInfo,
            SortInfo sortInfo,
            QuotaFilterGroupByColumn groupByColumn);

        [OperationContract]
        int GetFilterItemsCount(QuotaColumnFilter columnFilter, QuotaFilterGroupByColumn groupByColumn);
    }
}
