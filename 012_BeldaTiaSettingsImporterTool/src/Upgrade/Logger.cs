using System.Diagnostics;

namespace BeldaTia.Upgrade.Common
{
    /// <summary>
    /// The upgrade's log: the trace source "BeldaTia.Upgrade" of the application config.
    /// </summary>
    public static class Logger
    {
        private static readonly TraceSource traceSource = new TraceSource("BeldaTia.Upgrade", SourceLevels.Information);

        public static void Write(string message, params string[] categories)
        {
            if (categories.Length > 0)
            {
                message = string.Format("[{0}] {1}", string.Join(", ", categories), message);
            }
            traceSource.TraceEvent(TraceEventType.Information, 0, message);
        }
    }
}
