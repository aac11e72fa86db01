using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Sorting for the outer distribution query. It maps the name, users, hits and category-list
    /// sort keys onto result-table columns.
    /// </summary>
    class EntityDistributionSorting : SortingBehavior
    {
        private string nameColumn;

        public EntityDistributionSorting(string nameColumn)
            : base(null)
        {
            this.nameColumn = nameColumn;
        }

       

        /// <summary>
        /// The tableSelector argument is ignored. All four keys map to fixed result-column names,
        /// apart from the name column given by the outer finisher.
        /// </summary>
        public override void CreateSortColumnsDictionary(ITableSelector tableSelector)
        {
            AddSortColumnByKey(SortColumns.Name, nameColumn);
            AddSortColumnByKey(SortColumns.NumberOfUsers, DbNames.ResultColumnUsersCount);
            AddSortColumnByKey(SortColumns.NumberOfHits, DbNames.ResultColumnHitsCount);
            AddSortColumnByKey(SortColumns.CategoryList, DbNames.ResultColumnCategoryList);      
        }
    }
}
