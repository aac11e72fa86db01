/*
 * Exposes administrative operations over WCF: checking that supplied credentials belong to an
 * administrator, granting the logon-as-service right, changing the account the Core service runs
 * under, and restarting services. The constructor fills the dependencies by composition. Each
 * operation then opens a trace activity scope, delegates to an imported helper, and on failure
 * logs a warning and rethrows. Operations that take credentials first pass them through the
 * converter and hand only the converted result onward. A single instance serves all clients, and
 * calls run one at a time.
 */
using System;
using System.ComponentModel.Composition;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// Single instance mode shares this object and its imported helpers across all sessions. Single
    /// concurrency makes each call wait until the previous one finishes, so a slow restart holds up
    /// every other operation.
    /// </summary>
    [ErrorBehavior(typeof(ErrorHandler))]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    internal class BeldaTiaServicesControllerService : IBeldaTiaServicesControllerService
    {
        #region Interface Implementation
        
        /// <summary>
        /// Produces a starter for a given service; RestartService and RestartServices ask it for a
        /// new starter on each call.
        /// </summary>
        [Import] 
        private ServiceStarterFactory ServiceStarterFactory { get; set; }

        [Import]
        private CredentialsValidator Validator { get; set; }

        [Import]
        private ServicesCredentialsUpdater ServicesCredentialsUpdater { get; set; }

        /// <summary>
        /// Applied to every incoming Credentials value before it reaches the validator or the
        /// updater.
        /// </summary>
        [Import]
        private UserAndMachineNameConverter Convertor { get; set; }

        [Import] 
        private IGeneralSettings GeneralSettings { get; set; }

        /// <summary>
        /// Composition fills the imported properties; a failure here is logged as a warning and not
        /// rethrown, so the instance is still created.
        /// </summary>
        public BeldaTiaServicesControllerService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize beldatia services controller, error: {0}", new object[] { e });
            }
        }

        /// <summary>
        /// Raises typed faults so clients can tell an unknown user, a wrong password and a
        /// non-administrator apart. The checks run in that order, so the administrator check is
        /// reached only after the password has been accepted.
        /// </summary>
        public void ValidateAdminCredentials(Credentials user)
        {
            // user.UserName is read before the try, so a null argument fails here without the
            // warning log below.
            using (new ActivityTracerScope(Log.Trace, string.Format("Validating admin credentials for user: {0}", user.UserName)))
            {
                try
                {
                    Credentials cred = Convertor.ConvertCredentials(user);
                    Validator.ValidateUserNameAndPassword(cred);
                    Validator.ValidateUserIsAdministrator(cred);
                }
                catch (UserNotFoundException e)
                {
                    // A fault thrown from inside a catch block is not caught by the catch
                    // (Exception) below, so these three expected failures reach the client without
                    // a warning log.
                    throw new System.ServiceModel.FaultException<UserNotFoundFault>(new UserNotFoundFault {UserName = e.UserName});
                }
                catch (WrongPasswordException e)
                {
                    throw new System.ServiceModel.FaultException<WrongPasswordFault>(new WrongPasswordFault { Target = e.Target, UserName = e.UserName });
                }
                catch (UserNotAdministratorException e)
                {
                    throw new System.ServiceModel.FaultException<UserNotAdministratorFault>(new UserNotAdministratorFault { UserName = e.UserName });
                }
                catch(Exception e)
                {
                    // Any other exception is logged and rethrown unchanged; throw; keeps the
                    // original stack trace.
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to validate admin credentials for user {0}, error: {1}", new object[] { user.UserName, e });
                    throw;
                }
            }
        }

        /// <summary>
        /// Grants the logon-as-service right to the converted account; the verbose entry is written
        /// only when the grant returns normally.
        /// </summary>
        public void EnableServicePrivilege(Credentials user)
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("Setting user rights to logon as service for user: {0}", user.UserName)))
            {
                try
                {
                    Credentials cred = Convertor.ConvertCredentials(user);
                    ServicesCredentialsUpdater.SetLogonAsServiceForUser(cred);
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "set logon as service, for user :{0}", new object[] { user.UserName });
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to set user rights to logon as service for user {0}, error: {1}", new object[] { user.UserName, e });
                    throw;
                }
            }
        }

        /// <summary>
        /// A new starter is created for the requested service on every call, so no starter is
        /// reused between restarts.
        /// </summary>
        public void RestartService(BeldaTiaService service)
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("Restarting service: {0}", service)))
            {
                try
                {
                    ServiceStarter starter = ServiceStarterFactory.CreateServiceStarter(service);
                    starter.Restart();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to restart service {0}, error: {1}", new object[] { service, e });
                    throw;
                }
            }
        }

        /// <summary>
        /// The target is fixed to the Core service; the argument only supplies the account to
        /// apply.
        /// </summary>
        public void SetServicesCredentials(Credentials credentials)
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("Setting services credentials, for username: {0}", credentials.UserName)))
            {
                try
                {
                    Credentials cred = Convertor.ConvertCredentials(credentials);
                    ServicesCredentialsUpdater.SetCredentials(BeldaTiaService.Core, cred);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to update beldatia services credentials with username: {0}, error: {1}", new object[] {credentials.UserName, e });
                    throw;
                }
            }
        }

        /// <summary>
        /// The filtering (proxy) service restarts only for the standalone version; Core restarts in
        /// every case.
        /// </summary>
        public void RestartServices()
        {
            using (new ActivityTracerScope(Log.Trace, "Restarting all beldatia services"))
            {
                try
                {
                    // The version type is fetched on every call rather than held in a field.
                    var versionType = GeneralSettings.GetApplicationInfo().VersionType;
                    if (versionType == BeldaTiaVersionType.Standalone)
                    {
                        // Proxy goes first; if its restart throws, control jumps to the catch and
                        // Core is not restarted. Example: Standalone gives two restarts, Proxy
                        // then Core; any other version type gives only the Core restart.
                        var filteringServiceStarter = ServiceStarterFactory.CreateServiceStarter(BeldaTiaService.Proxy);
                        filteringServiceStarter.Restart();
                    }
                    var coreServiceStarter = ServiceStarterFactory.CreateServiceStarter(BeldaTiaService.Core);
                    coreServiceStarter.Restart();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to restart beldatia services, error: {0}", new object[] { e });
                    throw;
                }
            }
        }

        #endregion
    }
}
