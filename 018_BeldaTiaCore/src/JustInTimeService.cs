/*
 * Supplies live traffic figures (bandwidth, web session counts, security status, monitored and
 * licensed users, top lists and top blocking rules) by forwarding calls to an imported
 * just-in-time data provider. Before user names and addresses leave the service, the
 * top-users-by-bandwidth list and the licensed-users list are rewritten through the imported
 * anonymizer. GetTop picks one of five private top-list queries from a criteria and metric pair.
 * Unlike the other services here, it allows concurrent calls on its single instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// ConcurrencyMode.Multiple lets WCF run several calls on this one instance at once, so the
    /// provider, the anonymizer and the objects they return can be used from more than one thread.
    /// This class adds no locking of its own.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ErrorBehavior(typeof(ErrorHandler))]
    public class JustInTimeService : IJustInTimeService
    {
        /// <summary>
        /// Set by ComposeParts and read by every data operation; nothing in this class reassigns
        /// it.
        /// </summary>
        [Import]
        public IJustInTimeDataProvider JitDataProvider { get; set; }

        /// <summary>
        /// Rewrites names and IP addresses as EntityType.User before they are returned.
        /// </summary>
        [Import]
        public IDataAnonymizer DataAnaonymizer { get; set; }

        /// <summary>
        /// A composition failure is logged and rethrown, so the service cannot be built without its
        /// imports.
        /// </summary>
        public JustInTimeService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (System.Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to initialize JustInTimeService {0}", ex);
                throw;
            }
        }

        public BandwidthDataInfo GetBandwidthDataInfo()
        {
            using (new ActivityTracerScope(Log.Trace, "Get throughput"))
            {
                try
                {
                    // The provider result is returned without anonymizing; only the top-users and
                    // licensed-users lists are rewritten.
                    return JitDataProvider.GetBandwidthDataInfo();
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int) EventLog.EventsIDs.InternalEvent, "Failed to get throughput {0}", ex);
                    throw;
                }
            }
        }

        public WebSessionsCount GetWebSessionsCount()
        {
            using (new ActivityTracerScope(Log.Trace, "Get websessions count"))
            {
                try
                {
                    return JitDataProvider.GetWebSessionsCount();
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int) EventLog.EventsIDs.InternalEvent, "Failed to get websessions count {0}", ex);
                    throw;
                }
            }
        }

        public SecurityStatus GetWebSecurityStatus()
        {
            using (new ActivityTracerScope(Log.Trace, "Get web security status"))
            {
                try
                {
                    return JitDataProvider.GetWebSecurityStatus();
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int) EventLog.EventsIDs.InternalEvent, "Failed to get web security status {0}", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the provider's count unchanged as a long.
        /// </summary>
        public long GetMonitoredUsers()
        {
            using (new ActivityTracerScope(Log.Trace, "Get total users monitored"))
            {
                try
                {
                    return JitDataProvider.GetMonitoredUsers();
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to get total users monitored {0}", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Dispatches on the pair: for example, WebCategories with ByUsers goes to
        /// GetTopCategoriesByUsers. Five pairs are handled, and any other, such as Users with
        /// ByUsers, reaches the NotSupportedException. GetTop itself has no trace scope or logging;
        /// each target method has its own.
        /// </summary>
        public TopInfo GetTop(TopCriteria criteria, TopMetric metric)
        {
            if (criteria == TopCriteria.Users && metric == TopMetric.ByBandwidth) return GetTopUsersByBandwidth();
            if (criteria == TopCriteria.WebCategories && metric == TopMetric.ByUsers) return GetTopCategoriesByUsers();
            if (criteria == TopCriteria.WebApplications && metric == TopMetric.ByBandwidth) return GetTopAppsByBandwidth();
            if (criteria == TopCriteria.WebCategories && metric == TopMetric.ByBandwidth) return GetTopCategoriesByBandwidth();
            if (criteria == TopCriteria.WebApplications && metric == TopMetric.ByUsers) return GetTopAppsByUsers();

            // Thrown outside any try, so this method does not log it.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The count is passed to the provider with no range check here.
        /// </summary>
        public void SetTopCount(int count)
        {
            using (new ActivityTracerScope(Log.Trace, "Set top count"))
            {
                try
                {
                    JitDataProvider.SetTopCount(count);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to set top count {0}", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reached only from GetTop, for Users with ByBandwidth.
        /// </summary>
        private TopInfo GetTopUsersByBandwidth()
        {
            using (new ActivityTracerScope(Log.Trace, "Get top users by Bandwidth"))
            {
                try
                {
                    // This is the only top list whose entity names are anonymized; category and
                    // application lists are returned as the provider gave them.
                    var topUsers = JitDataProvider.GetTopUsersByBandwidth();

                    // Names are replaced in place on the returned objects, so the same TopInfo
                    // goes back carrying anonymized names.
                    foreach (var user in topUsers.TopEntities)
                    {
                        user.Name = DataAnaonymizer.AnonymizeEntity(EntityType.User, user.Name);
                    }

                    return topUsers;
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to get top users by Bandwidth {0}", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reached from GetTop for WebCategories with ByUsers; the result is returned without
        /// anonymization.
        /// </summary>
        private TopInfo GetTopCategoriesByUsers()
        {
            using (new ActivityTracerScope(Log.Trace, "Get top categories by users"))
            {
                try
                {
                    return JitDataProvider.GetTopCategoriesByUsers();
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to get top users by users {0}", ex);
                    throw;
                }
            }
        }

        private TopInfo GetTopAppsByBandwidth()
        {
            using (new ActivityTracerScope(Log.Trace, "Get top web apps by Bandwidth"))
            {
                try
                {
                    return JitDataProvider.GetTopAppsByBandwidth();
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to get top web apps by Bandwidth {0}", ex);
                    throw;
                }
            }
        }

        private TopInfo GetTopCategoriesByBandwidth()
        {
            using (new ActivityTracerScope(Log.Trace, "Get top categories by Bandwidth"))
            {
                try
                {
                    return JitDataProvider.GetTopCategoriesByBandwidth();
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to get top categories by Bandwidth {0}", ex);
                    throw;
                }
            }
        }

        private TopInfo GetTopAppsByUsers()
        {
            using (new ActivityTracerScope(Log.Trace, "Get top web apps by users"))
            {
                try
                {
                    return JitDataProvider.GetTopAppsByUsers();
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to get top web apps by users {0}", ex);
                    throw;
                }
            }
        }

        public TopFilterRules GetTopBlockingRules()
        {
            using (new ActivityTracerScope(Log.Trace, "Get top blocking rules by hits"))
            {
                try
                {
                    // Top blocking rules pass through without anonymization.
                    return JitDataProvider.GetTopBlockingRules();
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to get top blocking rules by hits {0}", ex);
                    throw;
                }
            }
        }

        public IEnumerable<LicensedEntityData> GetLicensedUsers()
        {
            using (new ActivityTracerScope(Log.Trace, "Get licensed users"))
            {
                try
                {
                    // Each entry is changed in place, and then the same collection is returned.
                    var licensedUsers = JitDataProvider.GetLicensedUsers();
                    foreach (var user in licensedUsers)
                    {
                        // The IP address is anonymized for every entry, including unauthenticated
                        // ones.
                        user.IpAddress =DataAnaonymizer.AnonymizeEntity(EntityType.User, user.IpAddress);
                        // A name equal to "UNAUTHENTICATED_USER" under the case-sensitive ordinal
                        // comparison of string.Equals is kept readable; any other name is
                        // anonymized. A null Name throws here, and the catch logs and rethrows it.
                        user.Name = user.Name.Equals("UNAUTHENTICATED_USER") ? user.Name : DataAnaonymizer.AnonymizeEntity(EntityType.User, user.Name);
                    }
                    return licensedUsers;
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to get licensed users {0}", ex);
                    throw;
                }
            }
        }
    }
}
