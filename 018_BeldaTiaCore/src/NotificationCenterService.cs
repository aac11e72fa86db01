/*
 * Exposes granting and denying of temporary access by passing NotificationsCenterData straight to
 * the imported INotificationCenterController, which the constructor fills by composition. Each
 * call runs in a trace scope. On failure it logs a warning and rethrows.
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
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single,
        ConcurrencyMode = ConcurrencyMode.Single)] // Single threaded service
    [ErrorBehaviorAttribute(typeof(ErrorHandler))]
    public class NotificationCenterService : INotificationCenterService
    {
        [Import]
        public INotificationCenterController Controller { get; set; }

        public NotificationCenterService()        
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize NotificationCenterSettingsService {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the controller's pairs unchanged; what each long and string means is decided by
        /// the controller.
        /// </summary>
        public IEnumerable<Tuple<long, string>> AllowTemporaryAccess(NotificationsCenterData notificationsData)
        {
            using (new ActivityTracerScope(Log.Trace, "Allow temporary access"))
            {
                try
                {
                    return Controller.AllowTemporaryAccess(notificationsData);
                }
                catch (Exception ex)
                {
                    // Only ex.Message is logged, so this warning lacks the stack trace; the
                    // rethrow still carries the full exception to the caller.
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to allow temporary access: {0}", ex.Message);
                    throw;
                }
            } 
        }

        /// <summary>
        /// Works like AllowTemporaryAccess but returns nothing.
        /// </summary>
        public void DenyTemporaryAccess(NotificationsCenterData notificationsData)
        {
            using (new ActivityTracerScope(Log.Trace, "Deny temporary access"))
            {
                try
                {
                    Controller.DenyTemporaryAccess(notificationsData);
                }
                catch (Exception ex)
                {
                    // Like the grant path, this logs only the exception message.
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to deny temporary access: {0}", ex.Message);
                    throw;
                }
            }    
        }
    }
}
