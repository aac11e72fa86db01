/*
 * Provides one shared TraceSource for the scheduler, created with a Warning threshold.
 */
using System.Diagnostics;

namespace BeldaTia.Scheduler
{
    internal class Log
    {
        private static TraceSource traceSource = new TraceSource("BeldaTia.Scheduler", SourceLevels.Warning);

        public static TraceSource Trace { get { return traceSource; } }
    }
}
