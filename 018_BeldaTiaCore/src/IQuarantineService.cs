/*
 * Exposes over WCF the browsing of the quarantine and actions on it. Items are listed and counted
 * under a ColumnFilter. Filter items are grouped by a FilterGroupByColumn and then paged and
 * counted with the same filter and grouping. Quarantined entries are deleted or approved either by
 * a list of int ids or all at once.
 */
namespace BeldaTia.Core
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    /// <summary>
    ///     Defines the interface for Quarantine service.
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IQuarantineService
    {
        [OperationContract]
        IEnumerable<QuarantineItem> GetQuarantineItems(ColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo);

        [OperationContract]
        int GetQuarantineItemsCount(ColumnFilter columnFilter);

        /// <summary>
        /// The count method takes the same filter and grouping column, so a caller can size its
        /// pager from the count before requesting a page.
        /// </summary>
        [OperationContract]
        IEnumerable<FilterItem> GetFilterItems(
            ColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo, FilterGroupByColumn groupByColumn);

        [OperationContract]
        int GetFilterItemsCount(ColumnFilter columnFilter, FilterGroupByColumn groupByColumn);

        [OperationContract]
        bool DeleteQuarantineItems(List<int> itemIDs);

        [OperationContract]
        bool DeleteAllQuarantineItems();

        /// <summary>
        /// The until argument is a nullable DateTime, so a call may approve without giving an end
        /// date; the bulk variant takes the same argument.
        /// </summary>
        [OperationContract]
        bool ApproveQuarantineItems(List<int> itemIDs, DateTime? until);

        [OperationContract]
        bool ApproveAllQuarantineItems(DateTime? until);
    }
}
