/*
 * Supplies the joins and columns of the inner application-distribution query. Each activity row is
 * joined to its application category, so the category name is carried out under the shared
 * category column name next to date, user, application and hits.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class AppsDistributionSelectFinisher : IGetEntityDistributionFinisher
    {
        public List<Join> GetJoins(ITableSelector tableSelector)
        {
            // This is an inner join, so rows whose application category id has no match in the
            // categories table are dropped.
            return new List<Join>
            {
                new Join(DbNames.TableApplicationCategories,
                    tableSelector.GetAppCategoryIdColumnName(),
                    DbNames.ColumnApplicationCategoryId,
                    JoinType.Inner)
            };
        }

        public List<ISelectedColumnHandler> GetColumns(ITableSelector tableSelector)
        {
            return new List<ISelectedColumnHandler>
            {
                new SelectedColumnHandler(tableSelector.GetDateColumnName(), false),
                new SelectedColumnHandler(tableSelector.GetUserIdColumnName(), false),
                new SelectedColumnHandler(tableSelector.GetApplicationIdColumnName(), false),
                new SelectedColumnHandler(tableSelector.GetHitsColumnName(), false),
                new SelectedColumnHandler(DbNames.ColumnApplicationCategoryName, DbNames.ColumnCategory, false)
            };
        }

        public string GetNameColumn()
        {
            // GetEntityDistributionFinisherFactory.GetSortingBehaviour takes the name column from
            // the outer finisher, never from this one.
            throw new System.NotSupportedException();
        }
    }
}
