/*
 * Holds one static trace source shared by all of the anonymizer's logging calls.
 */
using System.Diagnostics;

namespace BeldaTia.DataAnonymizer
{
    internal class Log
    {
        /// <summary>
        /// At Warning level, the Verbose mapping events the anonymizer writes are filtered out.
        /// </summary>
        private static TraceSource traceSource = new TraceSource("BeldaTia.DataAnonymizer", SourceLevels.Warning);

        public static TraceSource Trace
        {
            get { return traceSource; }
        }
    }
}
