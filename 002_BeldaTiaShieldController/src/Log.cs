/*
 * Shared trace source passing Warning and more severe events, used for non-fatal forwarding and
 * rule-setup problems.
 */
using System.Diagnostics;

namespace BeldaTia.ShieldController
{
    internal class Log
    {
        private static TraceSource traceSource = new TraceSource("BeldaTia.ShieldController", SourceLevels.Warning);

        public static TraceSource Trace
        {
            get
            {
                return Log.traceSource;
            }
        }
    }
}
