using System.Diagnostics;
using BeldaTia.Common.Logging;

namespace BeldaTia.FilterComm
{
    internal class Log
    {
        /// <summary>
        /// The trace source of the filter communication; listeners and level come from
        /// configuration.
        /// </summary>
        private static TraceSource traceSource = new TraceSource("BeldaTia.FilterComm", SourceLevels.Warning);

        public static TraceSource Trace
        {
            get { return traceSource; }
        }

        /// <summary>
        /// Traces the event only while the error state is not raised, then raises it, so a lasting
        /// failure is logged once until the state is cleared.
        /// </summary>
        public static void LogIf(ErrState errState, TraceEventType eventType, int id, string format, params object[] args)
        {
            BeldaTia.Common.Logging.Log.If(traceSource, errState, eventType, id, format, args);
        }
    }
}
