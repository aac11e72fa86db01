using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ComponentModel.Composition;

using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    /// <summary>
    /// AuthorizationSettingsService has all the methods
    /// to manage the authorization settings. 
    /// It uses the IAuthorizationSettingsService as its base class
    /// </summary>
    [ErrorBehavior(typeof(ErrorHandler))]
    public class AuthorizationSettingsService : IAuthorizationSettingsService
    {
        /// <summary>
        /// Import Authorization Settings
        /// </summary>
        [Import]
        public IAuthorizationSettings AuthorizationSettings { get; set; }

        /// <summary>
        /// Import The Web Server manager
        /// </summary>
        [Import]
        public IWebServerManager WebServerManager { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public AuthorizationSettingsService()
        {
            // Imports are filled by the shared catalog at construction, so every method below can
            // assume AuthorizationSettings and WebServerManager are set once the constructor
            // returns.
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception ex)
            {
                // The composition failure is logged and rethrown, so no half-built service
                // instance is ever handed out to a caller.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize AuthorizationSettingsService {0}", ex);

                throw;
            }
        }

        /// <summary>
        /// This method will get the settings of all the authorization rules
        /// that are contained in WebMonitor 
        /// </summary>
        /// <returns>IEnumerable of the authorization rules</returns>
        public IEnumerable<AuthorizationRuleSettings> GetAuthorizationRulesSettings()
        {
            // The tracer scope wraps the try block, so the failure trace below is written while
            // the activity is still open.
            using (var tracer = new ActivityTracerScope(Log.Trace, "Reading authorization rules list"))
            {
                try
                {
                    // The rule list comes straight from the settings store; this service adds no
                    // filtering or copying.
                    return AuthorizationSettings.GetAuthorizationRulesSettings();
                }
                catch (Exception ex)
                {
                    // The format string has no placeholder, so the exception passed here does not
                    // appear in the message text.
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read authorization rules list", ex);

                    // A bare throw keeps the original stack trace for the ErrorBehavior handler on
                    // the service.
                    throw;
                }
            }
        }

        /// <summary>
        /// This method will get the settings of a single authorization rule
        /// that are contained in WebMonitor 
        /// </summary>
        /// <param name="id">Id of the rule</param>
        /// <returns>The authorization rule</returns>
        public AuthorizationRuleSettings GetAuthorizationRule(Guid id)
        {
            using (var tracer = new ActivityTracerScope(Log.Trace, string.Format("Reading authorization rule {0}", id)))
            {
                try
                {
                    return AuthorizationSettings.GetAuthorizationRule(id);
                }
                catch (Exception ex)
                {
                    // The rule id is not passed to the message, so the {0} placeholder is filled
                    // with the exception instead of the id.
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read authorization rule {0}", ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// This method will save the settings of a authorization rule
        /// </summary>
        /// <param name="authorizationRule">Rule to save</param>
        public void AddAuthorizationRule(AuthorizationRuleSettings authorizationRule)
        {
            using (var tracer = new ActivityTracerScope(Log.Trace, "Adding authorization rule"))
            {
                try
                {
                    // The rule is passed on unchanged; checks for duplicates or a missing id
                    // happen only inside the settings store, if at all.
                    AuthorizationSettings.AddAuthorizationRule(authorizationRule);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to add authorization rule {0}", ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// This method will update an existing authorization rule
        /// </summary>
        /// <param name="authorizationRule">Rule to update</param>
        public void UpdateAuthorizationRule(AuthorizationRuleSettings authorizationRule)
        {
            using (var tracer = new ActivityTracerScope(Log.Trace, "Updating authorization rule"))
            {
                try
                {
                    AuthorizationSettings.UpdateAuthorizationRule(authorizationRule);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update authorization rule {0}", ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// This method will delete an existing authorization rule
        /// </summary>
        /// <param name="id">Rule id to delete</param>
        public void RemoveAuthorizationRule(Guid id)
        {
            using (var tracer = new ActivityTracerScope(Log.Trace, string.Format("Removing authorization rule {0}", id)))
            {
                try
                {
                    AuthorizationSettings.RemoveAuthorizationRule(id);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to remove authorization rule {0}", ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// Turns one rule on or off by id. The flag is written to the trace text so both the id and
        /// the new state appear in the activity log.
        /// </summary>
        public void SetAuthorizationRuleState(Guid id, bool flag)
        {
            using (var tracer = new ActivityTracerScope(Log.Trace, string.Format("Updating state for authorization rule {0} to {1}", id, flag)))
            {
                try
                {
                    AuthorizationSettings.SetAuthorizationRuleState(id, flag);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update state for authorization rule {0}", ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// This method will get the authentication state
        /// from the authorization settings. Returns true if
        /// Windows authentication is turned on and false
        /// if it is not
        /// </summary>
        public bool GetAuthenticationState()
        {
            using (var tracer = new ActivityTracerScope(Log.Trace, "Reading authentication state"))
            {
                try
                {
                    return AuthorizationSettings.GetAuthenticationState();
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read authentication state ", ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// This method will set the authentication state
        /// either Windows authentication is On or Off
        /// </summary>
        /// <param name="flag">true to turn it ON and false to turn it OFF</param>
        public void SetAuthenticationState(bool flag)
        {
            using (var tracer = new ActivityTracerScope(Log.Trace, "Settings authentication state"))
            {
                try
                {
                    // The stored setting is written before the web server is changed. If the web
                    // server update throws, the stored state has already changed and the two may
                    // disagree.
                    AuthorizationSettings.SetAuthenticationState(flag);
                    // Keeps the web server's Windows authentication in step with the stored flag;
                    // GetAuthenticationState reads only the stored value.
                    WebServerManager.UpdateWindowsAuthenticationState(flag);
                }
                catch (Exception ex)
                {
                    // Either of the two steps above can end up here, and the message does not say
                    // which one failed.
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to set authentication state ", ex);

                    throw;
                }
            }
        }
    }
}
