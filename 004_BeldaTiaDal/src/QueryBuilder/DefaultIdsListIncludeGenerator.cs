/*
 * Collects include and exclude handlers and applies them all to one Select, so a caller can build
 * the handler set first and add every filter condition to a query later in one call. Handlers run
 * in the order they were added, and all include handlers run before any exclude handler.
 */
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    #region DefaultIdsListIncludeGenerator
    /// <summary>
    /// Generates include/exclude ids
    /// </summary>
    public class DefaultIdsListIncludeGenerator : IIdsListIncludeGenerator
    {
        #region Constructors
        public DefaultIdsListIncludeGenerator(
            List<IIncludeIds> listInclude,
            List<IExcludeIds> listExclude
            )
        {
            // Copies the given lists, so later changes to the caller's lists do not affect this
            // generator; a null list throws here.
            includeHandlers = new List<IIncludeIds>(listInclude);
            excludeHandlers = new List<IExcludeIds>(listExclude);
        }
        #endregion
        #region Empty Constructor

        public DefaultIdsListIncludeGenerator()
        {
            includeHandlers = new List<IIncludeIds>();
            excludeHandlers = new List<IExcludeIds>();
        }
        #endregion

        #region Fields
        List<IIncludeIds> includeHandlers;
        List<IExcludeIds> excludeHandlers;
        #endregion

        #region IIdsListIncludeGenerator Members

        public void AddIncludeHandler(IIncludeIds handler)
        {
            includeHandlers.Add(handler);
        }

        public void AddExcludeHandler(IExcludeIds handler)
        {
            excludeHandlers.Add(handler);
        }

        public void CompleteIncludeExcludeIdsFromFilter(Select select, ITableSelector tableSelector, DbCommand command)
        {
            // Include handlers always receive acceptNulls as false; the shared command goes to
            // every handler because the category handlers throw without it.
            foreach (IIncludeIds handler in this.includeHandlers)
            {
                handler.IncludeIds(select, false, command);
            }
            foreach (IExcludeIds handler in this.excludeHandlers)
            {
                handler.ExcludeIds(select, command);
            }
        }
        #endregion
    }
    #endregion
}
