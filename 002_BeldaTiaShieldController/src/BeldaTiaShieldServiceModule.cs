/*
 * Starts and stops transparent proxy redirection as a shared MEF service module, based on the
 * transparent proxy setting. Start only queues StartRedirection on a background task. That task
 * stops and then restarts redirection when the setting is enabled, and records that it did so.
 * Stop runs on the caller's thread and stops redirection if either that flag is set or the setting
 * is enabled. Failures in either path are logged as warnings and not rethrown, so callers never
 * see an exception from them.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ShieldController
{
    [Export(typeof(IServiceModule))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class BeldaTiaShieldServiceModule : IServiceModule
    {
        [ImportingConstructor]
        public BeldaTiaShieldServiceModule(IBeldaTiaShieldController shieldController, 
            IProxySettings proxySettings)
        {
            this.shieldController = shieldController;
            this.proxySettings = proxySettings;
        }

        public void Start()
        {
            using (new ActivityTracerScope(Log.Trace, "Starting transparent proxy redirection"))
            {
                // The tracer scope covers only the queuing of the task, so Start returns before
                // redirection begins; any failure is logged later by the task itself.
                Task.Factory.StartNew(StartRedirection);
            }
        }

        private void StartRedirection()
        {
            try
            {
                if (proxySettings.GetTransparentProxySettings().Enabled)
                {
                    // Stopping first means start always begins from a stopped state, even if
                    // redirection was already active.
                    shieldController.StopRedirection();
                    shieldController.StartRedirection();
                    // The flag is set only after both calls succeed, so a throw from
                    // StartRedirection leaves it false.
                    redirectionStarted = true;
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "StartRedirection failed: {0}", ex);
            }
        }

        public void Stop()
        {
            using (new ActivityTracerScope(Log.Trace, "Stopping transparent proxy redirection"))
            {
                try
                {
                    // The setting is read again at stop; redirection started by this module is
                    // stopped even if the setting was switched off after start.
                    if (redirectionStarted || proxySettings.GetTransparentProxySettings().Enabled)
                    {
                        shieldController.StopRedirection();
                        redirectionStarted = false;
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "StopRedirection failed: {0}", ex);
                }
            }
        }

        #region Private Members
        
        private IBeldaTiaShieldController shieldController;
        private IProxySettings proxySettings;
        /// <summary>
        /// Volatile because the background task writes it and Stop reads it from another thread.
        /// </summary>
        private volatile bool redirectionStarted;
        #endregion
    }
}
