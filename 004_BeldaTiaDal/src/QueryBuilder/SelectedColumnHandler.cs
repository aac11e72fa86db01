using System;
using System.Collections.Generic;
using System.Linq;

using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Handler for a column that can be sorted and it's pressence on
    /// the SQL select can be passed as a flag
    /// </summary>
    public class SelectedColumnHandler : ISelectedColumnHandler, ISortableColumn
    {
        private ColumnBase column;
        private bool isSortBy;
        private bool isSortAsc;
        private int sortPriority;
        private bool shouldGroupBy;
        protected List<IJoiningBehavior> joins = new List<IJoiningBehavior>();

        /// <summary>
        /// These two constructors leave the column unsorted. AddSort(Select) then adds nothing,
        /// while AddSort(Select, SortOrder) still orders by it.
        /// </summary>
        public SelectedColumnHandler(string column, bool shouldGroupBy = false)
        {
            this.column = new ColumnBase(column);
            this.shouldGroupBy = shouldGroupBy;
            this.isSortBy = false;
        }

        public SelectedColumnHandler(string column, string alias, bool shouldGroupBy = false)
        {
            this.column = new ColumnBase(column, alias);
            this.shouldGroupBy = shouldGroupBy;
            this.isSortBy = false;
        }

        public SelectedColumnHandler(string column, bool isSortAsc, int sortPriority, bool shouldGroupBy = false)
        {
            this.column = new ColumnBase(column);
            this.isSortBy = true;
            this.isSortAsc = isSortAsc;
            this.sortPriority = sortPriority;
            this.shouldGroupBy = shouldGroupBy;
        }

        public SelectedColumnHandler(string column, string alias, bool isSortAsc, int sortPriority, bool shouldGroupBy = false)
        {
            this.column = new ColumnBase(column, alias);
            this.isSortBy = true;
            this.isSortAsc = isSortAsc;
            this.sortPriority = sortPriority;
            this.shouldGroupBy = shouldGroupBy;
        }

        /// <summary>
        /// Get the name of the column
        /// </summary>
        public string GetName()
        {
            return this.column.Name;
        }

        /// <summary>
        /// Get the alias of the column
        /// </summary>
        public string GetAlias()
        {
            return this.column.Alias;
        }

        /// <summary>
        /// Computes the Select to Add Select Values
        /// </summary>
        /// <param name="select">The select transformed</param>
        public virtual void ComputeSelectForColumn(Select select)
        {
            select.AddColumn(column);
            if (shouldGroupBy)
            {
                if(System.String.IsNullOrEmpty(column.Alias))
                {
                    select.GroupBy(column.Name);
                }
                else
                {
                    select.GroupBy(column.Alias);
                }
            }
            if (joins.Count > 0)
            {
                foreach (IJoiningBehavior behavior in this.joins)
                {
                    behavior.AddJoin(select);
                }
            }
        }

        /// <summary>
        /// Forces GroupBy from columns
        /// </summary>
        /// <param name="select">Select used</param>
        public void GroupBy(Select select)
        {
            // Uses the same alias-or-name rule as ComputeSelectForColumn.
            if (shouldGroupBy)
            {
                if (System.String.IsNullOrEmpty(GetAlias()))
                {
                    select.GroupBy(this.GetName());
                }
                else
                {
                    select.GroupBy(this.GetAlias());
                }
            }
        }

        /// <summary>
        /// Get the Sorting Priority of the Sorted Columns
        /// </summary>
        public int GetSortPriority()
        {
            // Stays 0 for columns built without sort arguments.
            return this.sortPriority;
        }

        /// <summary>
        /// Add Join Metadata for computing
        /// </summary>
        /// <param name="join">The join behavior</param>
        public virtual void AddJoin(IJoiningBehavior join)
        {
            this.joins.Add(join);
        }

        /// <summary>
        /// Add Sort Metadata that is determined by caller and not from the operator
        /// </summary>
        /// <param name="select">The reference to select </param>
        /// <param name="order">The forced sort order</param>
        public void AddSort(Select select, SortOrder order)
        {
            string columnName = column.Name;
            // Here only a null alias falls back to the name; an empty alias is used as it is.
            if (column.Alias != null)
            {
                columnName = column.Alias;
            }
            // Any order other than Desc, including None, sorts ascending.
            if (order == SortOrder.Desc)
            {
                select.OrderDesc(columnName);
            }
            else
            {
                select.OrderAsc(columnName);
            }
        }

        /// <summary>
        /// Add Sort Metadata that is determined by the column object
        /// </summary>
        /// <param name="select">The reference to select</param>
        public void AddSort(Select select)
        {
            if (isSortBy)
            {
                SortOrder order = SortOrder.None;
                // isSortAsc false maps to Desc.
                if (isSortAsc)
                {
                    order = SortOrder.Asc;
                }
                else
                {
                    order = SortOrder.Desc;
                }

                this.AddSort(select, order);
            }
        }
    }
}
