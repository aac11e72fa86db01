/*
 * Provides one shared TraceSource, "BeldaTia.Reporter", that passes warnings and more severe
 * events.
 */
using System.Diagnostics;

namespace BeldaTia.Reporter
{
    class Log
    {
        private static TraceSource traceSource = new TraceSource("BeldaTia.Reporter", SourceLevels.Warning);
        public static TraceSource Trace
        {
            get
            {
                return Log.traceSource;
            }
        }
    }
}
