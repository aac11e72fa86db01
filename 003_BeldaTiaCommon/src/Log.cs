using System.Diagnostics;

namespace BeldaTia.Common
{
    public class Log
    {
        /// <summary>
        /// The trace source of the common library; listeners and level come from configuration.
        /// </summary>
        private static TraceSource traceSource = new TraceSource("BeldaTia.Common", SourceLevels.Warning);

        public static TraceSource Trace
        {
            get { return traceSource; }
        }
    }
}
