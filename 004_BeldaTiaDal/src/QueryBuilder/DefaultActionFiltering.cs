/*
 * Turns the Include and Exclude actions of a data filter into one condition on the activity type
 * column. The action mask starts from the Include action, or from all actions when there is no
 * Include, and the Exclude action's bits are then removed; ConvertActionType expands the All and
 * AllBlocked shorthands first. The mask becomes a list of stored type ids. Every action remaining
 * gives no condition, one id is written with IsEqualTo, and several ids are joined into an InSet
 * list. ActionFilteringAlwaysAllow reuses the protected helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;

using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// This class provides the functionality for handling filter with default tables
    /// </summary>
    public class DefaultActionFiltering : IActionFiltering
    {
        /// <summary>
        /// Maps the two shorthand values to their full masks so that &amp; and ~ work bit by bit;
        /// any other value passes through unchanged.
        /// </summary>
        protected ActionType ConvertActionType(ActionType action)
        {
            if (action == ActionType.All)
                return Constants.AllAction;
            if (action == ActionType.AllBlocked)
                return Constants.AllBlockedAction;

            return action;
        }

        /// <summary>
        /// Accepts only selectors that DefaultTableSelectorValidator approves, and only filters
        /// that are not search filters; anything else throws ArgumentException before the Select is
        /// touched.
        /// </summary>
        protected void ValidateActionFiltering(ITableSelector tableSelector, DataFilterWrapperBase filterWrapper)
        {
            DefaultTableSelectorValidator validator = new DefaultTableSelectorValidator();
            if (!validator.ValidateTableSelector(tableSelector)
                || filterWrapper.IsSearchFilter)
            {
                throw new ArgumentException("unable to compute action from filter, if tableSelector is different than the deafult one, or for a search data filter");
            }
        }

        public virtual void CompleteActionFromFilter(Select select, ITableSelector tableSelector, DataFilterWrapperBase filterWrapper)
        {
            ValidateActionFiltering(tableSelector, filterWrapper);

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

            // Capacity 5 equals the most ids any branch below can add.
            List<byte> actionIds = new List<byte>(5);

            // No condition is added when the mask is the raw All value or still holds every action
            // bit, as with no Include and no Exclude.
            if (actionType != ActionType.All &&
               (actionType & Constants.AllAction) != Constants.AllAction)
            {
                // When every blocked bit is set, the four blocked-type ids are added and the
                // single bits are not checked, so a Hit bit in the same mask adds no allow id
                // here.
                if ((actionType & Constants.AllBlockedAction) == Constants.AllBlockedAction)
                {
                    actionIds.Add(Constants.DbActivityBlocked);
                    actionIds.Add(Constants.DbActivityLimited);
                    actionIds.Add(Constants.DbActivityWarned);
                    actionIds.Add(Constants.DbActivityWarnedAndContinue);
                }
                else if (actionType != ActionType.None)
                {
                    if ((actionType & ActionType.Hit) == ActionType.Hit)
                    {
                        actionIds.Add(Constants.DbActivityAllow);
                    }
                    if ((actionType & ActionType.Block) == ActionType.Block)
                    {
                        actionIds.Add(Constants.DbActivityBlocked);
                    }
                    if ((actionType & ActionType.Limited) == ActionType.Limited)
                    {
                        actionIds.Add(Constants.DbActivityLimited);
                    }
                    if ((actionType & ActionType.Warned) == ActionType.Warned)
                    {
                        actionIds.Add(Constants.DbActivityWarned);
                    }
                    if ((actionType & ActionType.WarnedContinue) == ActionType.WarnedContinue)
                    {
                        actionIds.Add(Constants.DbActivityWarnedAndContinue);
                    }
                }
                else
                {
                    // Reached when the mask equals None, for example when Include and Exclude name
                    // the same action; then only rows with the none type match.
                    actionIds.Add(Constants.DbActivityNone);
                }
            }

            if (actionIds.Count == 1)
            {
                select.And(tableSelector.GetTypeColumnName()).IsEqualTo(actionIds[0]);
            }
            else if (actionIds.Count > 1)
            {
                // The byte ids are joined as comma-separated text, such as "a,b" for two ids, and
                // passed to InSet as one string.
                select.And(tableSelector.GetTypeColumnName()).InSet(String.Join(",", actionIds));
            }
        }
    }
}
