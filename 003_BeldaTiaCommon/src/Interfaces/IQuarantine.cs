/*
 * Declares the contract for paging through quarantine items and grouped filter values, and for
 * deleting or approving items. Each count method takes the same filter as its list method, so
 * callers can size their pages.
 */
namespace BeldaTia.Common.Interfaces
{
    using System;
    using System.Collections.Generic;
    using BeldaTia.Common.Data;

    public interface IQuarantine
    {
        IEnumerable<QuarantineItem> GetQuarantineItems(ColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo);

        int GetQuarantineItemsCount(ColumnFilter columnFilter);

        IEnumerable<FilterItem> GetFilterItems(ColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo, FilterGroupByColumn groupByColumn);

        int GetFilterItemsCount(ColumnFilter columnFilter, FilterGroupByColumn groupByColumn);

        bool DeleteQuarantineItems(List<int> itemIDs);

        bool DeleteAllQuarantineItems();

        /// <summary>
        /// until is nullable, so an approval can be made without a date.
        /// </summary>
        bool ApproveQuarantineItems(List<int> itemIDs, DateTime? until);

        bool ApproveAllQuarantineItems(DateTime? until);
    }
}
