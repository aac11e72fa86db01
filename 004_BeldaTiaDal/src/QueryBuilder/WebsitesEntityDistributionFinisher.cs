/*
 * Shapes the outer website-distribution query. The aggregated rows are joined to the sites table
 * to get site names, and for each site the distinct users are counted and the hits summed into the
 * shared result columns.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class WebsitesEntityDistributionFinisher : IGetEntityDistributionFinisher
    {     
        public List<ISelectedColumnHandler> GetColumns(ITableSelector tableSelector)
        {
            return new List<ISelectedColumnHandler>
            {
                new SelectedColumnHandler(tableSelector.GetSiteIdColumnName(), true),
                new SelectedColumnHandler(DbNames.ColumnSitesName, true),
                new CountDistinctAggregatorHandler(tableSelector.GetUserIdColumnName(), DbNames.ResultColumnUsersCount),
                new SumAggregatorHandler(tableSelector.GetHitsColumnName(), DbNames.ResultColumnHitsCount),
                new SelectedColumnHandler(DbNames.ColumnResultCategory, true)
            };
        }

        public List<Join> GetJoins(ITableSelector tableSelector)
        {
            // This is an inner join on the site id, so result rows without a matching site are
            // dropped.
            return new List<Join>
            {
                new Join(DbNames.TableSites,
                    DbNames.ColumnSitesId,
                    tableSelector.GetSiteIdColumnName(),
                    JoinType.Inner)
            };
        }

        public string GetNameColumn()
        {
            // GetSortingBehaviour uses this column when results are sorted by name.
            return DbNames.ColumnSitesName;
        }
    }
}
