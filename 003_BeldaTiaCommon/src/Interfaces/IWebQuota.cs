/*
 * Contract for paging through web quota items and grouped filter values. Like IQuarantine, each
 * count method takes the same column filter as its list method.
 */
namespace BeldaTia.Common.Interfaces
{
    using System.Collections.Generic;
    using BeldaTia.Common.Data;

    public interface IWebQuota
    {
        IEnumerable<QuotaItem> GetQuotaItems(QuotaColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo);

        int GetQuotaItemsCount(QuotaColumnFilter columnFilter);

        IEnumerable<QuotaFilterItem> GetFilterItems(QuotaColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo, QuotaFilterGroupByColumn groupByColumn);

        int GetFilterItemsCount(QuotaColumnFilter columnFilter, QuotaFilterGroupByColumn groupByColumn);
    }
}
