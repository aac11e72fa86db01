using System.Diagnostics;

namespace BeldaTia.DataImporter
{
    /// <summary>
    /// Logging wrapper class.
    /// </summary>
    class Log
    {
        /// <summary>
        /// Only warnings and errors pass by default; the source name allows configuration to change
        /// the level and the listeners.
        /// </summary>
        private static TraceSource traceSource = new TraceSource("BeldaTia.DataImporter", SourceLevels.Warning);

        /// <summary>
        /// Get current trace source.
        /// </summary>
        public static TraceSource Trace
        {
            get
            {
                return traceSource;
            }
        }
    }
}
