/*
 * Gives the AutoUpdate classes one lazily created TraceSource named "BeldaTia.AutoUpdate", which
 * configuration can attach listeners to by that name.
 */
using System.Diagnostics;

namespace BeldaTia.AutoUpdate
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
                    source = new TraceSource("BeldaTia.AutoUpdate");
                }
                return Log.source;
            }
        }
    }
}
