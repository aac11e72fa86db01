/*
 * Shapes the outer application-distribution query. The rows produced by the inner query are joined
 * to the applications table to get names, and for each application the distinct users are counted
 * and the hits summed into the shared result columns.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class AppsEntityDistributionFinisher : IGetEntityDistributionFinisher
    {
        public List<Join> GetJoins(ITableSelector tableSelector)
        {
            // This is an inner join on the application id, so result rows with no matching
            // application drop out.
            return new List<Join>
            {
                new Join(DbNames.TableApplications,
                    DbNames.ColumnApplicationsId,
                    tableSelector.GetApplicationIdColumnName(),
                    JoinType.Inner)
            };
        }

        public List<ISelectedColumnHandler> GetColumns(ITableSelector tableSelector)
        {
            // The users and hits aggregates are named with the DbNames result-column constants,
            // which EntityDistributionSorting also uses for sorting.
            return new List<ISelectedColumnHandler>
            {
                new SelectedColumnHandler(tableSelector.GetApplicationIdColumnName(), true),
                new SelectedColumnHandler(DbNames.ColumnApplicationsName, true),
                new CountDistinctAggregatorHandler(tableSelector.GetUserIdColumnName(), DbNames.ResultColumnUsersCount),
                new SumAggregatorHandler(tableSelector.GetHitsColumnName(), DbNames.ResultColumnHitsCount),
                new SelectedColumnHandler(DbNames.ColumnResultCategory, true)
            };
        }

        public string GetNameColumn()
        {
            // GetSortingBehaviour uses this column when the caller sorts by name.
            return DbNames.ColumnApplicationsName;
        }
    }
}
