/*
 * Supplies the inner website-distribution query for databases other than SQL Server. Each activity
 * row is joined through the activity-categories table to its categories, and the category names
 * are aggregated into one list column next to date, user, site and hits.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class WebsitesDistributionSelectFinisher : IGetEntityDistributionFinisher
    {
        public List<Join> GetJoins(ITableSelector tableSelector)
        {
            // Two inner joins: the row's table id to the activity-categories link, then the link's
            // category id to the categories table. Rows without a category drop out.
            return new List<Join>
            {
                new Join(DbNames.TableActivityCategories,
                    tableSelector.GetTableIdColumnName(),
                    DbNames.ColumnActivityCategoriesActivityStatisticsID,
                    JoinType.Inner),
                new Join(DbNames.TableCategories,
                    DbNames.ColumnActivityCategoriesCategoriesId,
                    DbNames.ColumnCategoriesId,
                    JoinType.Inner)
            };
        }

        public List<ISelectedColumnHandler> GetColumns(ITableSelector tableSelector)
        {
            // ListDistinctAggregatorHandler collects the distinct category names under
            // DbNames.ColumnCategory.
            return new List<ISelectedColumnHandler>
            {
                new SelectedColumnHandler(tableSelector.GetDateColumnName(), true),
                new SelectedColumnHandler(tableSelector.GetUserIdColumnName(), true),
                new SelectedColumnHandler(tableSelector.GetSiteIdColumnName(), true),
                new SelectedColumnHandler(tableSelector.GetHitsColumnName(), true),
                new ListDistinctAggregatorHandler(
                    DbNames.ColumnCategoriesName,
                    DbNames.ColumnCategory)
            };
        }

        public string GetNameColumn()
        {
            // GetSortingBehaviour reads the name column from the outer finisher, not from inner
            // ones.
            throw new System.NotSupportedException();
        }
    }
}
