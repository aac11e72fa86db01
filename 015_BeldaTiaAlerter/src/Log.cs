/*
 * Shared "BeldaTia.Alerter" trace source for the alerter, created at Warning level.
 */
using System.Diagnostics;

namespace BeldaTia.Alerter
{
    class Log
    {
        private static TraceSource traceSource = new TraceSource("BeldaTia.Alerter", SourceLevels.Warning);

        public static TraceSource Trace
        {
            get { return traceSource; }
        }
    }
}
