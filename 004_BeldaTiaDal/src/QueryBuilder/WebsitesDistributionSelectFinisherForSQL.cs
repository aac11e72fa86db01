/*
 * Supplies the inner website-distribution query for SQL Server. Instead of joining categories, it
 * computes the category list for each row with a correlated STUFF/FOR XML subquery. The subquery
 * is built with its own select and rendered through a SqlCommand into text, which then serves as a
 * column expression.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BeldaTia.Common.Data;
using BeldaTia.Dal.SqlServer;

namespace BeldaTia.Dal.QueryBuilder
{
    class WebsitesDistributionSelectFinisherForSQL : IGetEntityDistributionFinisher
    {
        public string GetNameColumn()
        {
            throw new System.NotSupportedException();
        }

        public List<Join> GetJoins(ITableSelector tableSelector)
        {
            // No joins, because the categories are reached inside the subquery column.
            return new List<Join>();
        }

        public List<ISelectedColumnHandler> GetColumns(ITableSelector tableSelector)
        {
            // The STUFF expression is labelled with DbNames.ColumnCategory, the same name the
            // other inner finishers use.
            return new List<ISelectedColumnHandler>
            {
                new SelectedColumnHandler(tableSelector.GetDateColumnName(), true),
                new SelectedColumnHandler(tableSelector.GetUserIdColumnName(), true),
                new SelectedColumnHandler(tableSelector.GetSiteIdColumnName(), true),
                new SelectedColumnHandler(tableSelector.GetHitsColumnName(), true),
                new SelectedColumnHandler(GetStuffColumn(tableSelector, DbNames.ColumnCategoriesName), DbNames.ColumnCategory, false)
            };
        }

        /// <summary>
        /// Builds STUFF((SELECT CAST(', ' + name AS VARCHAR(MAX)) ... FOR XML PATH(''), TYPE).value('.', 'VARCHAR(MAX)'), 1, 2, '').
        /// FOR XML PATH('') concatenates the rows, and STUFF removes the first two characters, the
        /// leading ", ". For example, ", News, Sports" becomes "News, Sports".
        /// </summary>
        private string GetStuffColumn(ITableSelector tableSelector, string columnName)
        {
            Select select = new SqlSelect();
            string concatExpression = String.Format("CAST(', ' + {0} AS VARCHAR(MAX))", columnName);
            select.AddColumn(concatExpression);

            // The subquery uses an unaliased DefaultTableSelector, so its columns stay separate
            // from the aliased outer columns in the comparisons.
            var innerTableSelector = new DefaultTableSelector();
            select.From(innerTableSelector.GetTableName());

            List<Join> joins = new List<Join>()
            {
                new Join(DbNames.TableActivityCategories,
                    innerTableSelector.GetTableIdColumnName(),
                    DbNames.ColumnActivityCategoriesActivityStatisticsID,
                    JoinType.Inner),
                new Join(DbNames.TableCategories,
                    DbNames.ColumnActivityCategoriesCategoriesId,
                    DbNames.ColumnCategoriesId,
                    JoinType.Inner)
            };

            foreach (var join in joins)
            {
                select.AddJoin(join);
            }

            // Four equality conditions tie the subquery to the outer row by date, user, site and
            // hits. Only categories of matching activity rows are listed.
            select.Where(innerTableSelector.GetDateColumnName()).IsEqualTo(new ColumnBase(tableSelector.GetDateColumnName()))
                .Where(innerTableSelector.GetUserIdColumnName()).IsEqualTo(new ColumnBase(tableSelector.GetUserIdColumnName()))
                .Where(innerTableSelector.GetSiteIdColumnName()).IsEqualTo(new ColumnBase(tableSelector.GetSiteIdColumnName()))
                .Where(innerTableSelector.GetHitsColumnName()).IsEqualTo(new ColumnBase(tableSelector.GetHitsColumnName()));

            // The SqlCommand is created only to render the subquery select into SQL text.
            SqlCommand cmd = new SqlCommand();
            select.PrepareCommand(cmd);
            string sql1 = cmd.CommandText;
            // TYPE plus .value returns the concatenation as plain text. Without it, FOR XML would
            // escape characters such as & into XML entities.
            return String.Format("STUFF (({0}\nFOR XML PATH (''), TYPE).value('.', 'VARCHAR(MAX)'), 1, 2, '')", sql1);
        }
    }
}
