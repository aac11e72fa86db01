/*
 * Gives the UI paged, sorted and grouped views of web quota items and their counts, handing the
 * queries to the imported web quota component. Each method first de-anonymizes the user name and
 * name filters in the caller's filter object, so each query runs on real names. The list methods
 * then anonymize user names in the results before returning them. The count methods apply the same
 * filter rewrite, so counts and lists are computed from the same filter values. Unlike the other
 * services in this document, the class has no ErrorBehavior attribute; errors are logged and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// Implementation of web quota policies service
    /// </summary>
    public class WebQuotaService : IWebQuotaService
    {
        /// <summary>
        /// IWebQuota Import
        /// </summary>
        [Import]
        public IWebQuota WebQuota { get; set; }

        /// <summary>
        /// Anonymizer
        /// </summary>
        [Import]
        public IDataAnonymizer DataAnonymizer { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public WebQuotaService()
        {
            try
            {
                // MEF fills both imports; a composition failure is logged and rethrown.
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception exc)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize WebQuotaService {0}", exc);
                throw;
            }
        }

        #region IWebQuotaService Members
       
        /// <summary>
        /// Get filtered quota items
        /// </summary>
        /// <param name="columnFilter">The column filter search criteria such as log category type, username search</param>
        /// <param name="pageInfo">Page info with the starting and ending positions</param>
        /// <param name="sortInfo">The sort columns and ordering</param>
        /// <returns>List<QuotaItem></returns>
        public IEnumerable<QuotaItem> GetQuotaItems(QuotaColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo)
        {
            using (ActivityTracerScope tracerScope = new ActivityTracerScope(Log.Trace, "Read Quota items"))
            {
                try
                {
                    // The filter object is rewritten in place, so after the call it holds
                    // de-anonymized names instead of what the caller sent. Null or empty fields
                    // skip the anonymizer and reach the query unchanged.
                    if (!String.IsNullOrEmpty(columnFilter.UserName))
                    {
                        columnFilter.UserName = DataAnonymizer.DeAnonymizeEntity(EntityType.User, columnFilter.UserName, true);
                    }
                    if (!String.IsNullOrEmpty(columnFilter.NameFilter))
                    {
                        // NameFilter is de-anonymized as a user entity, the same as UserName.
                        columnFilter.NameFilter = DataAnonymizer.DeAnonymizeEntity(EntityType.User, columnFilter.NameFilter, true);
                    }

                    IEnumerable<QuotaItem> resultItems = WebQuota.GetQuotaItems(columnFilter, pageInfo, sortInfo);
                    // A null result is returned as null. Otherwise each item's UserName is
                    // replaced in place with its anonymized form before the items leave the
                    // service.
                    if (resultItems != null)
                    {                        
                        foreach (var item in resultItems)
                        {
                            item.UserName = DataAnonymizer.AnonymizeEntity(EntityType.User, item.UserName);
                        }
                    }
                    return resultItems;                                        
                }
                catch (Exception exc)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read quaota items {0}", exc);
                    throw;
                }
            }
        }

        /// <summary>
        /// Get filtered quota items count
        /// </summary>
        /// <param name="columnFilter"></param>
        /// <returns></returns>
        public int GetQuotaItemsCount(QuotaColumnFilter columnFilter)
        {
            using (ActivityTracerScope tracerScope = new ActivityTracerScope(Log.Trace, "Read Quota items Count"))
            {
                try
                {
                    // The filter is de-anonymized before counting, as in GetQuotaItems.
                    if (!String.IsNullOrEmpty(columnFilter.UserName))
                    {
                        columnFilter.UserName = DataAnonymizer.DeAnonymizeEntity(EntityType.User, columnFilter.UserName, true);
                    }
                    if (!String.IsNullOrEmpty(columnFilter.NameFilter))
                    {
                        columnFilter.NameFilter = DataAnonymizer.DeAnonymizeEntity(EntityType.User, columnFilter.NameFilter, true);
                    }
                    // The count from the quota component is returned unchanged; it has no names to
                    // anonymize.
                    int quotaItemsCount = WebQuota.GetQuotaItemsCount(columnFilter);
                    return quotaItemsCount;
                }
                catch (Exception exc)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read quaota items count {0}", exc);
                    throw;
                }
            }
        }


        /// <summary>
        /// Get Quota filtered items
        /// </summary>
        /// <param name="columnFilter"></param>
        /// <param name="pageInfo"></param>
        /// <param name="sortInfo"></param>
        /// <param name="groupByColumn"></param>
        /// <returns></returns>
        public IEnumerable<QuotaFilterItem> GetFilterItems(QuotaColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo, QuotaFilterGroupByColumn groupByColumn)
        {
            using (ActivityTracerScope tracerScope = new ActivityTracerScope(Log.Trace, "Read Quota filtered items"))
            {
                try
                {
                    if (!String.IsNullOrEmpty(columnFilter.UserName))
                    {
                        columnFilter.UserName = DataAnonymizer.DeAnonymizeEntity(EntityType.User, columnFilter.UserName, true);
                    }
                    if (!String.IsNullOrEmpty(columnFilter.NameFilter))
                    {
                        columnFilter.NameFilter = DataAnonymizer.DeAnonymizeEntity(EntityType.User, columnFilter.NameFilter, true);
                    }

                    IEnumerable<QuotaFilterItem> resultItems = WebQuota.GetFilterItems(columnFilter, pageInfo, sortInfo, groupByColumn);
                    // Names are anonymized only when grouping by user name; for any other group-by
                    // column the Name values are returned as the query gave them.
                    if (resultItems != null && groupByColumn == QuotaFilterGroupByColumn.UserName)
                    {                        
                        foreach (var item in resultItems)
                        {
                            item.Name = DataAnonymizer.AnonymizeEntity(EntityType.User, item.Name);
                        }
                    }

                    return resultItems;                    
                }
                catch (Exception exc)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read quaota filtered items {0}", exc);
                    throw;
                }
            }
        }

        /// <summary>
        /// Get Quota filtered count items
        /// </summary>
        /// <param name="columnFilter"></param>
        /// <param name="groupByColumn"></param>
        /// <returns></returns>
        public int GetFilterItemsCount(QuotaColumnFilter columnFilter, QuotaFilterGroupByColumn groupByColumn)
        {
            using (ActivityTracerScope tracerScope = new ActivityTracerScope(Log.Trace, "Read Quota filtered count items"))
            {
                try
                {
                    // As with GetQuotaItemsCount, the filter is de-anonymized before counting.
                    if (!String.IsNullOrEmpty(columnFilter.UserName))
                    {
                        columnFilter.UserName = DataAnonymizer.DeAnonymizeEntity(EntityType.User, columnFilter.UserName, true);
                    }
                    if (!String.IsNullOrEmpty(columnFilter.NameFilter))
                    {
                        columnFilter.NameFilter = DataAnonymizer.DeAnonymizeEntity(EntityType.User, columnFilter.NameFilter, true);
                    }
                    // groupByColumn is passed on as in GetFilterItems, with the filter rewritten
                    // the same way as above.
                    int quotaItemsCount = WebQuota.GetFilterItemsCount(columnFilter, groupByColumn);
                    return quotaItemsCount;
                }
                catch (Exception exc)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read quota filtered items count {0}", exc);
                    throw;
                }
            }
        }

        #endregion
    }
}
