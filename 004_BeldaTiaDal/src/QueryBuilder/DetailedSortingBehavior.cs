/*
 * Maps each sortable column of the detailed web-request view to a column handler and adds the
 * requested ORDER BY to a Select. The constructor only creates an empty map.
 * CreateSortColumnsDictionary must be called once to fill it, and AddSortToSelect then looks up
 * the requested column. SurfTimeSortingBehavior derives from this class and fills the map with its
 * own entries.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class DetailedSortingBehavior
    {
        protected ITableSelector tableSelector;
        /// <summary>
        /// Protected so that subclasses can fill it with their own entries. Dictionary.Add throws
        /// ArgumentException when a key is inserted a second time, so filling the map twice fails.
        /// </summary>
        protected Dictionary<SortColumns, ISortableColumn> sortableColumnsDictionary;

        public DetailedSortingBehavior(ITableSelector tableSelector)
        {
            sortableColumnsDictionary = new Dictionary<SortColumns, ISortableColumn>();
            this.tableSelector = tableSelector;
        }

        public virtual void CreateSortColumnsDictionary(ITableSelector tableSelector)
        {
            var columnSelectorForEntityType = new DetailedColumnSelectorForEntityType(tableSelector, true, false);
            var entityTypeTableSelectorFactory = new EntityTypeTableSelectorFactory();
            var policiesEntityTableSelector = entityTypeTableSelectorFactory.GetTableSelectorForEntityType(EntityType.Policy);
            // UserName sorts by the table's ID column, not by a name column.
            sortableColumnsDictionary.Add(SortColumns.UserName, new SelectedColumnHandler(tableSelector.GetTableIdColumnName(), false));
            sortableColumnsDictionary.Add(SortColumns.Domain, columnSelectorForEntityType.GetColumnDataForKey(EntityType.Site));
            sortableColumnsDictionary.Add(SortColumns.StartTime, new SelectedColumnHandler(tableSelector.GetDateColumnName(), false));
            sortableColumnsDictionary.Add(SortColumns.Download, new SelectedColumnHandler(tableSelector.GetDownloadColumnName(), false));
            sortableColumnsDictionary.Add(SortColumns.Upload, new SelectedColumnHandler(tableSelector.GetUploadColumnName(), false));
            sortableColumnsDictionary.Add(SortColumns.Method, columnSelectorForEntityType.GetColumnDataForKey(EntityType.Method));
            sortableColumnsDictionary.Add(SortColumns.Reputation, new SelectedColumnHandler(tableSelector.GetColumnForKey("reputation"), false));
            sortableColumnsDictionary.Add(SortColumns.FullURL, new SelectedColumnHandler(tableSelector.GetColumnForKey("fullurl"), false));
            // Refers to the alias DetailedEntityInfoColumnGenerator gives the type column, not to
            // the raw type column.
            sortableColumnsDictionary.Add(SortColumns.ResultType, new SelectedColumnHandler(DetailedEntityInfoColumnGenerator.ResultTypeColumn, false));
            sortableColumnsDictionary.Add(SortColumns.Categories, columnSelectorForEntityType.GetColumnDataForKey(EntityType.Category));
            // Policy sorts by the policy type column of the policies table. That table is reached
            // through a left join from this table's policy ID column to the policies ID column, so
            // rows without a matching policy are not dropped.
            sortableColumnsDictionary.Add(SortColumns.Policy, new SelectedColumnHandlerLeftJoinDependency(
                DbNames.ColumnPoliciesPolicytype, tableSelector.GetPolicyIdColumnName(), policiesEntityTableSelector.TableName, policiesEntityTableSelector.IdColumnName, false));
            sortableColumnsDictionary.Add(SortColumns.SpecificUserName, columnSelectorForEntityType.GetColumnDataForKey(EntityType.SpecificUser));
        }
        
        public virtual void AddSortToSelect(Select select, SortInfo sortInfo)
        {
            // A sort column with no entry, such as SurfTime in this base map, adds no ordering
            // instead of throwing.
            if (sortableColumnsDictionary.ContainsKey(sortInfo.SortColumn))
            {
                sortableColumnsDictionary[sortInfo.SortColumn].AddSort(select, sortInfo.SortDirection);
            }
        }
    }
}
