/*
 * Exposes one shared trace source, created at Warning level, that the service and its entry point
 * log through.
 */
using System.Diagnostics;

namespace BeldaTia.WinService
{
    class Log
    {
        static TraceSource traceSource = new TraceSource("BeldaTia.WinService", SourceLevels.Warning);

        public static TraceSource Trace { get { return traceSource; } }
    }
}
