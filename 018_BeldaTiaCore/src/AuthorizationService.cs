/*
 * Exposes authorization rule lookup as a service, delegating to the imported IAuthorization inside
 * an activity trace scope and logging failures as warnings before rethrowing them.
 */
using System;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.ServiceModel;

namespace BeldaTia.Core
{
    [ErrorBehavior(typeof(ErrorHandler))]
    public class AuthorizationService : IAuthorizationService
    {
        [Import]
        public IAuthorization Authorization { get; set; }

        /// <summary>
        /// Composition fills Authorization; a failure is logged and rethrown.
        /// </summary>
        public AuthorizationService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(new object[] { this });
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize AuthorizationService {0}", e);
                throw;
            }
        }

        public AuthorizationRule GetAuthorizationRule(LoginUserIdentity user)
        {
            // The scope name reads the user's Name, Sid and IPAddress before the try, so a null
            // user throws here, outside the catch, and is not logged with the failure message.
            using (new ActivityTracerScope(Log.Trace, String.Format("Get authorization rule for {0}:{1}:{2}", user.Name, user.Sid, user.IPAddress)))
            {
                try
                {
                    return Authorization.GetAuthorizationRule(user);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get authorization rule {0}", e);
                    throw;
                }
            }
        }
    }
}
