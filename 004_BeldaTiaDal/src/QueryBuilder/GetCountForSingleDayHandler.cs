/*
 * Counts the distinct entities of one type seen in the detailed activity log table chosen for the
 * filter's start date. An inner select picks the distinct key column for the entity type, with the
 * joins it needs and the detailed-activity filters. Its rendered text then becomes the source of
 * an outer select that counts its rows. The final command holds only the outer query.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Dal.QueryBuilder.Interfaces;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class GetCountForSingleDayHandler : IScalarDataHandler
    {
        private DalEntityType entityType;
        private DataFilter filter;
        private DbProviderBase provider;

        public GetCountForSingleDayHandler(DalEntityType entityType, DataFilter filter, DbProviderBase provider)
        {
            this.entityType = entityType;
            this.filter = filter;
            this.provider = provider;
        }

        public void PrepareCommand(DbCommand command)
        {
            // Must run first: it writes the inner SQL into the command, and the next lines read
            // command.CommandText.
            SetInnerSelect(command);
            Select select = provider.GetEmptySelect();
            select.AddAggregator("*").Count();
            // The outer select counts rows of the distinct inner result, which gives the number of
            // distinct entities.
            select.FromInner(command.CommandText, DbNames.ResultTabel);
            select.PrepareCommand(command);
        }

        private void SetInnerSelect(DbCommand command)
        { 
            Select select = provider.GetEmptySelect();
            // Only DateRange.Start picks the table, so the count covers the single day's table
            // even if the range spans more.
            string tableName = DbAdaptor.GetDetailedActivityLogTableName(this.filter.DateRange.Start);
            select.From(tableName);
            this.AddJoinAndAggregator(tableName, select);
            DbAdaptor.AddDetailedActivityFiltersToSelect(tableName, select, filter, false);
            select.PrepareCommand(command);
        }

        private void AddJoinAndAggregator(string tableName, Select select)
        {
            switch (this.entityType)
            {
                case DalEntityType.Policy:
                    // Policy counts distinct category ids. The join passes the log table's three
                    // category-id columns against the categories id.
                    select.AddAggregator(DbNames.ColumnCategoriesId).Distinct();
                   var listColumnJoin = new List<string>
                   {
                       DbAdaptor.GetFullColumnName(tableName, DbNames.ColumnDetailActivityLogsCategoriesId1),
                       DbAdaptor.GetFullColumnName(tableName, DbNames.ColumnDetailActivityLogsCategoriesId2),
                       DbAdaptor.GetFullColumnName(tableName, DbNames.ColumnDetailActivityLogsCategoriesId3),
                   };
                    select.InnerJoin(DbNames.TableCategories, listColumnJoin, DbNames.ColumnCategoriesId); break;
                case DalEntityType.Domain:
                    // Domain counts distinct domain ids, reached by joining each log row's site id
                    // to the sites table.
                    select.AddAggregator(DbNames.ColumnSitesDomainid).Distinct();
                    select.InnerJoin(
                        DbNames.TableSites,
                        DbAdaptor.GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsSiteId),
                        DbNames.ColumnSitesId);
                    break;
                case DalEntityType.Threat:
                    // Threat counts distinct values of the log table's policy-id column, with no
                    // join.
                    select.AddAggregator(DbAdaptor.GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsPolicyId)).Distinct();
                    break;
                case DalEntityType.Website:
                    select.AddAggregator(DbAdaptor.GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsSiteId)).Distinct();
                    break;
                case DalEntityType.User:
                    select.AddAggregator(DbAdaptor.GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsUserId)).Distinct();
                    break;
                // Types without a case, such as Application, throw ArgumentException with the type
                // name in the message.
                default: throw new ArgumentException(string.Format("Invalid Entity type used for get count {0}", this.entityType.ToString()));
            }
        }
    }
}
