using BeldaTia.Common.Data;
using BeldaTia.Dal;

namespace BeldaTia.Dal.QueryBuilder {
	/// <summary>
	/// Maps each entity type to the builder that adds its id column to a query. Group, Domain and
	/// Category add an inner join to reach their id; the rest read an id column straight from the
	/// table the selector names.
	/// </summary>
	internal class ColumnSelectorForEntityType : ColumnSelector<EntityType> {
		public ColumnSelectorForEntityType(ITableSelector tableSelector, bool shouldGroupBy = false) {

            // Group ids come from the activity categories table, joined on its statistics id
            // against this table's id column.
            AddColumnBuilder(EntityType.Group, new ColumnHandlerBuilderForEntityIdWithInnerJoin(DbNames.ColumnActivityCategoriesCategoriesId,
                                                                                                tableSelector.GetTableIdColumnName(),
                                                                                                DbNames.TableActivityCategories,
                                                                                                DbNames.ColumnActivityCategoriesActivityStatisticsID,
                                                                                                shouldGroupBy));
            // Site rows are joined on their own id to get the domain id, so Domain reports come out
            // keyed by domain id.
            AddColumnBuilder(EntityType.Domain, new ColumnHandlerBuilderForEntityIdWithInnerJoin(DbNames.ColumnSitesDomainid,
                                                                                               tableSelector.GetSiteIdColumnName(),
                                                                                               DbNames.TableSites,
                                                                                               DbNames.ColumnSitesId,
                                                                                               shouldGroupBy));
            AddColumnBuilder(EntityType.Site, new ColumnHandlerBuilderForEntityId(tableSelector.GetSiteIdColumnName(), shouldGroupBy));
            // Category ids, one row a category of a request, under the result's category id name.
            AddColumnBuilder(EntityType.Category, new ColumnHandlerBuilderForEntityIdWithInnerJoin(DbNames.ColumnActivityCategoriesCategoriesId, DbNames.ColumnResultCategoryID,
                                                                                                 tableSelector.GetTableIdColumnName(),
                                                                                                 DbNames.TableActivityCategories,
                                                                                                 DbNames.ColumnActivityCategoriesActivityStatisticsID,
                                                                                                 shouldGroupBy));
            AddColumnBuilder(EntityType.Policy, new ColumnHandlerBuilderForEntityId(tableSelector.GetPolicyIdColumnName(), shouldGroupBy));
			AddColumnBuilder(EntityType.User, new ColumnHandlerBuilderForEntityId(tableSelector.GetUserIdColumnName(), shouldGroupBy));
            AddColumnBuilder(EntityType.Threat, new ColumnHandlerBuilderForEntityId(tableSelector.GetThreatIdColumnName(), shouldGroupBy));
		}
	}
}
