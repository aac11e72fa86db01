using System.Diagnostics;

namespace BeldaTia.AutoUpdate
{
    public static partial class DifferentialUpdateExtractor
    {
        /// <summary>
        /// Only xdelta patches are shipped for the engines; the other methods apply none.
        /// </summary>
        private static bool ApplyPatchWithMsPatch()
        {
            Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Differential updates with {0} are not supported", DifferentialUpdateMethod.mspatch);
            return false;
        }

        private static bool ApplyPatchWithVendor()
        {
            Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Differential updates with {0} are not supported", DifferentialUpdateMethod.vendor);
            return false;
        }
    }
}
