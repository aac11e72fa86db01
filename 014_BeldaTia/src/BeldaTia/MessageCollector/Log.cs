using System.Diagnostics;

namespace BeldaTia.MessageCollector
{
    class Log
    {
        private static TraceSource source;
        public static TraceSource Trace
        {
            get
            {
                if (source == null)
                {
                    // Named after this namespace, so app config must name the trace source
                    // BeldaTia.MessageCollector.
                    source = new TraceSource(typeof(Log).Namespace);
                }
                return source;
            }
        }
    }
}
