using System.Diagnostics;

namespace BeldaTia.Core
{
    class Log
    {
        /// <summary>
        /// Only warnings and above are emitted unless the configuration changes the level of the
        /// "BeldaTia.Core" source.
        /// </summary>
        static TraceSource traceSource = new TraceSource("BeldaTia.Core", SourceLevels.Warning);

        public static TraceSource Trace
        {
            get { return traceSource; }
        }
    }
}
