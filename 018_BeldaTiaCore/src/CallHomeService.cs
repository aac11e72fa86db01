/*
 * Exposes the buy-now call home as a service. The constructor fills the imported CallHome from the
 * shared catalog, and BuyNow forwards to it inside a traced activity. Both log a warning on
 * failure and rethrow, so errors still reach the caller.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.ServiceModel;

using BeldaTia.Common;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    [ErrorBehavior(typeof(ErrorHandler))]
    public class CallHomeService : ICallHomeService
    {
        /// <summary>
        /// Import Call Home
        /// </summary>
        [Import]
        public ICallHome CallHome { get; set; }

        public CallHomeService()
        {
            try
            {
                // Composition must succeed before BuyNow is called, since CallHome stays unset
                // until ComposeParts fills it.
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize CallHomeService {0}", ex);

                throw;
            }
        }

        /// <summary>
        /// This method will call home to activate the buy now license
        /// </summary>
        /// <returns>Result of the call home</returns>
        public int BuyNow()
        {
            using (var tracer = new ActivityTracerScope(Log.Trace, string.Format("Calling home for buy now")))
            {
                try
                {
                    return CallHome.BuyNow();
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to call home for buy now", ex);

                    // Rethrowing after logging keeps the exception and its result from being
                    // hidden from the service caller.
                    throw;
                }
            }
        }
    }
}
