/*
 * Holds one static trace source, created at Warning level, which the option parser and the entry
 * point use to record failures.
 */
using System.Diagnostics;

namespace BeldaTia.SettingsImporterTool
{
    public class Log
    {
        #region Private Variables

        private static TraceSource traceSource = new TraceSource("BeldaTia.SettingsImporterTool", SourceLevels.Warning);

        #endregion

        #region Public Properties
        
        public static TraceSource Trace
        {
            get
            {
                return traceSource;
            }
        }
        
        #endregion
    }
}
