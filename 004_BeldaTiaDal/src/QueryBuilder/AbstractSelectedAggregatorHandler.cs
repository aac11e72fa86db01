/*
 * Shares the state and query steps of aggregate columns, and leaves only the choice of Aggregator
 * to subclasses through ComputeAggregator. ComputeSelectForColumn calls that hook with the stored
 * name and alias and adds the result to the Select. It then lets each registered join add itself,
 * and groups by the alias when asked. Sorting is separate: AddSort(select) reads the order flags
 * fixed at construction and hands off to AddSort(select, order), which sorts by the alias when one
 * is set and otherwise by the name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Abstract class that support the common functionality to handle columns
    /// </summary>
    internal abstract class AbstractSelectedAggregatorHandler : ISelectedColumnHandler, ISortableColumn
    {
        /// <summary>
        /// Column or expression passed to ComputeAggregator; it is also the sort key when the alias
        /// is empty.
        /// </summary>
        protected string name;
        /// <summary>
        /// String.Empty unless a constructor takes an alias; an empty alias turns off grouping in
        /// both ComputeSelectForColumn and GroupBy.
        /// </summary>
        protected string alias;

        //sort fields
        protected bool isOrderedBy;
        /// <summary>
        /// The two constructors without sort arguments leave isOrderedAsc false and sortPriority 0;
        /// both values matter only when isOrderedBy is true.
        /// </summary>
        protected bool isOrderedAsc;
        protected int sortPriority;

        /// <summary>
        /// Calculate the Aggregator - this method must implemented in the inherited classes
        /// </summary>
        /// <param name="name"></param>
        /// <param name="alias"></param>
        /// <returns></returns>
        public abstract Aggregator ComputeAggregator(string name, string alias);


        /// <summary>
        /// this abstract class default supports having many joins, not all inherited classes should have joins
        /// </summary>
        protected List<IJoiningBehavior> joins = new List<IJoiningBehavior>();


        /// <summary>
        /// must be initialized, but should have considered if it merits the performance penalty
        /// </summary>
        private bool shouldGroupBy;

        public AbstractSelectedAggregatorHandler(string name, bool shouldGroupBy = false)
        {
            this.name = name;
            alias = String.Empty;
            isOrderedBy = false;
            this.shouldGroupBy = shouldGroupBy;
        }

        public AbstractSelectedAggregatorHandler(string name, string alias, bool shouldGroupBy = false)
        {
            this.name = name;
            this.alias = alias;
            isOrderedBy = false;
            this.shouldGroupBy = shouldGroupBy;
        }

        public AbstractSelectedAggregatorHandler(string name, bool isOrderedBy, bool isOrderedAsc, int sortPriority, bool shouldGroupBy = false)
        {
            this.name = name;
            this.alias = String.Empty;
            this.isOrderedBy = isOrderedBy;
            this.isOrderedAsc = isOrderedAsc;
            this.sortPriority = sortPriority;
            this.shouldGroupBy = shouldGroupBy;
        }

        public AbstractSelectedAggregatorHandler(string name, string alias, bool isOrderedBy, bool isOrderedAsc, int sortPriority, bool shouldGroupBy = false)
        {
            this.name = name;
            this.alias = alias;
            this.isOrderedBy = isOrderedBy;
            this.isOrderedAsc = isOrderedAsc;
            this.sortPriority = sortPriority;
            this.shouldGroupBy = shouldGroupBy;
        }

        public virtual void AddJoin(IJoiningBehavior join)
        {
            joins.Add(join);
        }


        public string GetName()
        {
            return name;
        }

        public string GetAlias()
        {
            return alias;
        }

        /// <summary>
        /// Runs in this order: the aggregator first, then the joins in the order AddJoin received
        /// them, then grouping. Subclasses that override GroupBy do not change this method, which
        /// keeps the base rule of flag plus non-empty alias.
        /// </summary>
        public virtual void ComputeSelectForColumn(Select select)
        {
            //calculate column
            Aggregator aggregator = ComputeAggregator(name, alias);
            select.AddAggregator(aggregator);

            if (joins.Count != 0)
            {
                foreach (var join in joins)
                {
                    join.AddJoin(select);
                }
            }

            if (shouldGroupBy && alias != String.Empty)
            {
                select.GroupBy(alias);
            }
        }

        public virtual void GroupBy(Select select)
        {
            if (shouldGroupBy && alias != String.Empty)
            {
                //calculate group by
                select.GroupBy(alias);
            }
        }
        
        #region sort methods

        /// <summary>
        /// sortPriority is only reported here; nothing in this class orders handlers by it.
        /// </summary>
        public int GetSortPriority()
        {
            return sortPriority;
        }

        /// <summary>
        /// field as explicitly sorted
        /// </summary>
        /// <param name="select"></param>
        /// <param name="order"></param>
        public void AddSort(Select select, SortOrder order)
        {
            // Example: name "CNT" with alias "" sorts by "CNT", and with alias "TOTAL" sorts by
            // "TOTAL". Any order other than Desc, SortOrder.None included, falls through to
            // OrderAsc.
            string name = this.name;
            if (!String.IsNullOrEmpty(alias))
            {
                name = alias;
            }
            
            if (order == SortOrder.Desc) select.OrderDesc(name);
            else select.OrderAsc(name);
        }

        /// <summary>
        /// field as possibly sorted
        /// </summary>
        /// <param name="select"></param>
        public void AddSort(Select select)
        {
            // Does nothing unless the handler was built with isOrderedBy true; the direction then
            // comes from isOrderedAsc, so SortOrder.None is never passed on.
            if (isOrderedBy)
            {
                SortOrder sortOrder = SortOrder.None;
                if (isOrderedAsc) { sortOrder = SortOrder.Asc; }
                else { sortOrder = SortOrder.Desc; }

                AddSort(select, sortOrder);
            }
        }

        #endregion
    }
}
