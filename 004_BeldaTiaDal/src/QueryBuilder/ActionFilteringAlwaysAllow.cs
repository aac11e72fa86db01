/*
 * Applies the default action filtering, then adds a second condition that pins the type column to
 * the allow value when the action mask holds Hit but not every action. The mask is rebuilt the
 * same way as in the base: the Include action, or all actions when Include is null, minus the
 * Exclude action. ValidateActionFiltering runs before the base call, so an invalid selector or a
 * search filter throws before any condition is added.
 */
using System;

using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// This class provides the functionality for handling filter with default tables
    /// </summary>
    internal class ActionFilteringAlwaysAllow : DefaultActionFiltering
    {
        public override void CompleteActionFromFilter(Select select, ITableSelector tableSelector, DataFilterWrapperBase filterWrapper)
        {
            ValidateActionFiltering(tableSelector, filterWrapper);
            
            base.CompleteActionFromFilter(select, tableSelector, filterWrapper);

            DataFilter filter = filterWrapper.GetDataFilter();

            ActionType actionType = ActionType.None;

            if (filter.Include != null)
            {
                actionType = ConvertActionType(filter.Include.Action);
            }
            else
            {
                actionType = Constants.AllAction;
            }

            if (filter.Exclude != null)
            {
                actionType &= ~ConvertActionType(filter.Exclude.Action);
            }

            //checking out if should handle allow activity here
            if ((actionType & ActionType.Hit) == ActionType.Hit &&
                (actionType & Constants.AllAction) != Constants.AllAction)
            {
                select.And(tableSelector.GetTypeColumnName()).IsEqualTo(Constants.DbActivityAllow);
            }
        }
    }

    
}
