/*
 * Supplies, for policy blocked-action statistics, a column handler that selects the activity type
 * column under the result action alias. It supports no joining behavior: AddJoiningBehavior throws
 * ArgumentException on every call.
 */
using System;

namespace BeldaTia.Dal.QueryBuilder
{
    class PolicyBlockedActionColumnBuilder : ISeletedColumnHandlerBuilder
    {
        private ITableSelector tableSelector;

        static public string resultColumnAction { get { return DbNames.ResultColumnAction; } }

        public PolicyBlockedActionColumnBuilder(ITableSelector tableSelector)
        {
            this.tableSelector = tableSelector;
        }
        
        public ISelectedColumnHandler GetColumn()
        {
            // Creates a new handler on each call, reading the type column name from the selector
            // at that moment.
            return new SelectedColumnHandler(tableSelector.GetTypeColumnName(), resultColumnAction, true);
        }

        public void AddJoiningBehavior(IJoiningBehavior join)
        {
            throw new ArgumentException("no join behavior defined for policy blocked policy builder class");
        }
    }
}
