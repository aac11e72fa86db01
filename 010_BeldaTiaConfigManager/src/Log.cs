/*
 * Holds one static TraceSource, filtered at Warning level by default, that classes in this
 * namespace log through.
 */
using System.Diagnostics;

namespace BeldaTia.ConfigManager
{
    internal class Log
    {
        private static TraceSource traceSource = new TraceSource("BeldaTia.ConfigManager", SourceLevels.Warning);

        public static TraceSource Trace
        {
            get { return traceSource; }
        }
    }
}
