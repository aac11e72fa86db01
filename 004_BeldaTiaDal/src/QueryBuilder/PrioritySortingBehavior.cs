/*
 * Collects sortable columns. On AddSort it orders them by ascending sort priority, then lets each
 * add its sort to the select, so the column with the lowest priority value adds its sort first.
 */
using System.Collections.Generic;
using System.Linq;

namespace BeldaTia.Dal.QueryBuilder
{
    public class PrioritySortingBehavior
    {
        List<ISortableColumn> columnsList;

        public PrioritySortingBehavior()
        {
            this.columnsList = new List<ISortableColumn>();
        }
        
        public void AddColumn(ISortableColumn column)
        {
            this.columnsList.Add(column);
        }

        private void SortListByPriority()
        {
            // LINQ orderby is a stable sort, so columns with equal priority keep the order in
            // which they were added.
            List<ISortableColumn> sortedList = new List<ISortableColumn>(from col in columnsList orderby col.GetSortPriority() select col);
            this.columnsList = sortedList;
        }

        public void AddSort(Select select)
        {
            SortListByPriority();
            foreach (ISortableColumn col in columnsList)
            {
                col.AddSort(select);
            }
        }
    }
}
