using System.Diagnostics;

namespace BeldaTia.ExtensionsController
{
    internal class Log
    {
        /// <summary>
        /// The trace source of the engine processes; listeners and level come from configuration.
        /// </summary>
        private static TraceSource traceSource = new TraceSource("BeldaTia.ExtensionsController", SourceLevels.Warning);

        public static TraceSource Trace
        {
            get { return traceSource; }
        }
    }
}
