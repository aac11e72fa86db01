/*
 * Serves quarantine queries and actions for IQuarantineService by forwarding them to the imported
 * IQuarantine, while IDataAnonymizer translates identities between their masked and real forms. On
 * the way in, a non-empty UserName in the column filter is de-anonymized, so the store receives
 * the real name. On the way out, user-identifying fields of the returned items are anonymized.
 * Approving items also asks the filter, through IFilterComm, to reload its policies. Each method
 * runs in a labelled ActivityTracerScope and logs and rethrows any exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;


namespace BeldaTia.Core
{
    [ErrorBehavior(typeof(ErrorHandler))]
    public class QuarantineService : IQuarantineService
    {
        [Import]
        public IQuarantine Quarantine { get; set; }
        /// <summary>
        /// Restores real names in incoming filters and masks names and IPs in outgoing items.
        /// </summary>
        [Import]
        public IDataAnonymizer DataAnonymizer { get; set; }
        /// <summary>
        /// Used only by the two approve methods, to request a policy reload.
        /// </summary>
        [Import]
        public IFilterComm FilterComm { get; set; }


        public QuarantineService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize QuarantineService {0}", e);
                throw;
            }
        }

        #region IQuarantineService Members

        public IEnumerable<QuarantineItem> GetQuarantineItems(ColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo)
        {
            using (new ActivityTracerScope(Log.Trace, "Read quarantine items"))
            {
                try
                {
                    // The caller's ColumnFilter is changed in place: its UserName is replaced by
                    // the de-anonymized value. A null or empty name is passed through unchanged. A
                    // null columnFilter throws here, inside the try, so the failure is logged.
                    if (!string.IsNullOrEmpty(columnFilter.UserName))
                        columnFilter.UserName = DataAnonymizer.DeAnonymizeEntity(EntityType.User, columnFilter.UserName, true);

                    IEnumerable<QuarantineItem> results = Quarantine.GetQuarantineItems(columnFilter, pageInfo, sortInfo);

                    // A null result is returned as null, without masking.
                    if (results != null)
                    {
                        // The masking writes into the items of results. It therefore holds for the
                        // caller only if enumerating the sequence again yields the same objects,
                        // as a list does.
                        foreach (var item in results)
                        {
                            // The IP is masked along with the user name, so neither leaves this
                            // method in its stored form.
                            item.IP = DataAnonymizer.AnonymizeEntity(EntityType.IP, item.IP);
                            item.UserName = DataAnonymizer.AnonymizeEntity(EntityType.User, item.UserName);
                        }
                    }

                    return results;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read quarantine items {0}", e);
                    throw;
                }
            }
        }

        public int GetQuarantineItemsCount(ColumnFilter columnFilter)
        {
            using (new ActivityTracerScope(Log.Trace, "Calculate quarantine items count"))
            {
                try
                {
                    // This uses the same in-place de-anonymization as GetQuarantineItems, so the
                    // count is asked for with the same real-name filter as the item query.
                    if (!string.IsNullOrEmpty(columnFilter.UserName))
                        columnFilter.UserName = DataAnonymizer.DeAnonymizeEntity(EntityType.User, columnFilter.UserName, true);
                    
                    return Quarantine.GetQuarantineItemsCount(columnFilter);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to calculate quarantine items count {0}", e);
                    throw;
                }
            }
        }

        public IEnumerable<FilterItem> GetFilterItems(ColumnFilter columnFilter, PageInfo pageInfo, 
            SortInfo sortInfo, FilterGroupByColumn groupByColumn)
        {
            using (new ActivityTracerScope(Log.Trace, "Read blocked quarantine items"))
            {
                try
                {
                    if (!string.IsNullOrEmpty(columnFilter.UserName))
                        columnFilter.UserName = DataAnonymizer.DeAnonymizeEntity(EntityType.User, columnFilter.UserName, true);

                    IEnumerable<FilterItem> results = Quarantine.GetFilterItems(columnFilter, pageInfo, sortInfo, groupByColumn);

                    // Name holds a user name only when grouping by user name; under other groupings
                    // it is a different value and stays unmasked.
                    if ((results != null) && (groupByColumn == FilterGroupByColumn.UserName))
                    {
                        foreach (var item in results)
                        {
                            // Only Name is masked here. FilterItem results get no IP masking in
                            // this method.
                            item.Name = DataAnonymizer.AnonymizeEntity(EntityType.User, item.Name);
                        }
                    }

                    return results;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Read blocked quarantine items {0}", e);
                    throw;
                }
            }
        }

        public int GetFilterItemsCount(ColumnFilter columnFilter, FilterGroupByColumn groupByColumn)
        {
            using (new ActivityTracerScope(Log.Trace, "Calculate blocked quarantine items count"))
            {
                try
                {
                    // The count is requested with the de-anonymized name, mirroring
                    // GetFilterItems. groupByColumn is passed on without the user-name special
                    // case, because no items come back to mask.
                    if (!string.IsNullOrEmpty(columnFilter.UserName))
                        columnFilter.UserName = DataAnonymizer.DeAnonymizeEntity(EntityType.User, columnFilter.UserName, true);

                    return Quarantine.GetFilterItemsCount(columnFilter, groupByColumn);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to calculate blocked quarantine items count {0}", e);
                    throw;
                }
            }
        }

        public bool DeleteQuarantineItems(List<int> itemIDs)
        {
            using (new ActivityTracerScope(Log.Trace, "Delete quarantine items"))
            {
                try
                {
                    // This layer does not check itemIDs for null or emptiness before passing them
                    // on.
                    return Quarantine.DeleteQuarantineItems(itemIDs);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to delete quarantine items {0}", e);
                    throw;
                }
            }
        }

        public bool DeleteAllQuarantineItems()
        {
            using (new ActivityTracerScope(Log.Trace, "Delete all quarantine items"))
            {
                try
                {
                    // Unlike approval, deletion does not request a policy reload.
                    return Quarantine.DeleteAllQuarantineItems();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to delete quarantine items {0}", e);
                    throw;
                }
            }
        }

        public bool ApproveQuarantineItems(List<int> itemIDs, DateTime? until)
        {
            using (new ActivityTracerScope(Log.Trace, "Approve quarantine items"))
            {
                try
                {
                    // The reload follows the stored approval so the filter picks up the change. It
                    // runs even when isSuccess is false. until is passed through as given,
                    // including null.
                    bool isSuccess = Quarantine.ApproveQuarantineItems(itemIDs, until);
                    FilterComm.ReloadPoliciesConfiguration();
                    return isSuccess;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to approve quarantine items {0}", e);
                    throw;
                }
            }
        }

        public bool ApproveAllQuarantineItems(DateTime? until)
        {
            using (new ActivityTracerScope(Log.Trace, "Approve all quarantine items"))
            {
                try
                {
                    // This uses the same order as ApproveQuarantineItems: store the approval, then
                    // reload, then return the store's result.
                    bool isSuccess = Quarantine.ApproveAllQuarantineItems(until);
                    FilterComm.ReloadPoliciesConfiguration();
                    return isSuccess;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to approve all quarantine items {0}", e);
                    throw;
                }
            }
        }
        #endregion
    }
}
