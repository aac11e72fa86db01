/*
 * Adapts a NullReplacementColumn into a selectable and sortable column handler.
 * ComputeSelectForColumn adds the column to a Select, groups by its alias when asked, and applies
 * any joins registered through AddJoin. Sorting and grouping always refer to the column's alias.
 */
using BeldaTia.Common.Data;
using System.Collections.Generic;
using System.Linq;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class SelectedColumnHandlerWithNullReplacement : ISelectedColumnHandler, ISortableColumn
    {
        private NullReplacementColumn column;
        private bool shouldGroupBy;
        private List<IJoiningBehavior> joins;

        public string Name { get { return column.Name; } }
        public string Alias { get { return column.Alias; } }
        public int SortPriority { get; set; }
        public bool IsNullValueAllowed { get; set; }
        public string GetName() { return Name; }
        public string GetAlias() { return Alias; }
        public int GetSortPriority() { return SortPriority; }
        public SelectedColumnHandlerWithNullReplacement(string alias, string checkExpression, string replacementValue, bool shouldGroupBy = false)
        {
            column = new NullReplacementColumn(alias, checkExpression, replacementValue);
            this.shouldGroupBy = shouldGroupBy;
            joins = new List<IJoiningBehavior>();
        }

        public void ComputeSelectForColumn(Select select)
        {
            select.AddColumn(column);
            // Grouping here happens only when the constructor flag is set, whereas GroupBy below
            // groups unconditionally.
            if (shouldGroupBy)
            {
                select.GroupBy(column.Alias);
            }

            // Joins are applied in the order they were added; joins added after this call do not
            // reach that Select.
            if (joins.Any())
            {
                joins.ForEach(join => join.AddJoin(select));
            }
        }

        public void GroupBy(Select select)
        {
            select.GroupBy(column.Alias);
        }

        public void AddSort(Select select)
        {
            AddSort(select, SortOrder.Asc);
        }

        public void AddSort(Select select, SortOrder sortOrder)
        {
            string sortColumn = column.Alias;

            // Any sort order other than Desc sorts ascending.
            if (sortOrder == SortOrder.Desc)
            {
                select.OrderDesc(sortColumn);
            }
            else
            {
                select.OrderAsc(sortColumn);
            }
        }

        public void AddJoin(IJoiningBehavior join)
        {
            joins.Add(join);
        }
    }
}
