/*
 * Creates the trace source named BeldaTia.CallHome on the first read of Trace and hands back that
 * same instance on later reads.
 */
using System.Diagnostics;

namespace BeldaTia.CallHome
{
    class Log
    {
        static TraceSource source;

        public static TraceSource Trace
        {
            get
            {
                if (source == null)
                {
                    source = new TraceSource("BeldaTia.CallHome");
                }
                return Log.source;
            }
        }
    }
}
