/*
 * Forwards control of transparent proxy redirection over WCF to an imported shield controller:
 * starting redirection, stopping it, and checking whether redirection filters are configured. The
 * constructor composes the imported controller and proxy settings and logs any failure without
 * rethrowing. Each operation runs inside a trace activity scope and logs failures at error level.
 * A ShieldException becomes a typed fault carrying its error code and message, while other
 * exceptions are rethrown as they are. One instance serves every client, one call at a time.
 */
using System;
using System.ComponentModel.Composition;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    [ErrorBehavior(typeof(ErrorHandler))]
    internal class BeldaTiaShieldControllerService : IBeldaTiaShieldControllerService
    {
        #region Interface Implementation

        /// <summary>
        /// Does the actual redirection work; every operation here delegates to it.
        /// </summary>
        [Import]
        private IBeldaTiaShieldController BeldaTiaShieldController { get; set; }

        /// <summary>
        /// Consulted only by StopRedirection, to decide whether the controller should be called.
        /// </summary>
        [Import]
        private IProxySettings BeldaTiaProxySettings { get; set; }

        public BeldaTiaShieldControllerService()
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

        public void StartRedirection()
        {
            using (new ActivityTracerScope(
                Log.Trace,
                "Start transparent proxy redirection"))
            {
                try
                {
                    BeldaTiaShieldController.StartRedirection();
                }
                catch (ShieldException e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,  "Failed to start transparent proxy redirection. Shield error {0}", new object[] { e });
                    // The fault copies ErrorCode and Message so the client can act on the shield
                    // code; the same message is also passed as the fault's reason text.
                    ShieldExceptionFault f = new ShieldExceptionFault { ErrorCode = e.ErrorCode, Message = e.Message };
                    throw new System.ServiceModel.FaultException<ShieldExceptionFault>(f, e.Message);
                }
                catch (Exception e)
                {
                    // Failures that are not shield errors leave as the original exception; throw;
                    // keeps its stack trace.
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,  "Failed to start transparent proxy redirection. Error {0}", new object[] { e });
                    throw;
                }
            }
        }

        public void StopRedirection()
        {
            using (new ActivityTracerScope(Log.Trace, "Stop transparent proxy redirection"))
            {
                try
                {
                    // On an operating system the shield does not support, the call returns
                    // normally without touching the controller. StartRedirection has no such
                    // check.
                    if (BeldaTiaProxySettings.IsOperatingSystemSupportedByShield())
                    {
                        BeldaTiaShieldController.StopRedirection();
                    }
                }
                catch (ShieldException e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,  "Failed to stop transparent proxy redirection. Shield error {0}", new object[] { e });
                    ShieldExceptionFault f = new ShieldExceptionFault { ErrorCode = e.ErrorCode, Message = e.Message };
                    throw new System.ServiceModel.FaultException<ShieldExceptionFault>(f, e.Message);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,  "Failed to stop transparent proxy redirection. Error {0}", new object[] { e });
                    throw;
                }
            }
        }

        public bool CheckConfiguredFilters()
        {
            using (new ActivityTracerScope(Log.Trace, "Check configured filters for transparent proxy"))
            {
                try
                {
                    // The result is returned from inside the try, so a controller failure is
                    // mapped or logged before it leaves this method.
                    return BeldaTiaShieldController.CheckConfiguredFilters();
                }
                catch (ShieldException e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, 
                        "Failed to check transparent proxy redirection rules. Shield error {0}",  new object[] { e });
                    ShieldExceptionFault f = new ShieldExceptionFault { ErrorCode = e.ErrorCode, Message = e.Message };
                    throw new System.ServiceModel.FaultException<ShieldExceptionFault>(f, e.Message);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                        "Failed to check transparent proxy redirection rules. Error {0}", new object[] { e });
                    throw;
                }
            }
        }

        #endregion
    }
}
