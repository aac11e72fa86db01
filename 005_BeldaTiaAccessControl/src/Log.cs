using System.Diagnostics;

namespace BeldaTia.AccessControl
{
	/// <summary>
	/// Log traces class.
	/// </summary>
	public class Log
	{
		/// <summary>
		/// Only warnings and above are emitted unless the trace source is configured otherwise, so
		/// the verbose match traces stay silent by default.
		/// </summary>
		private static TraceSource traceSource = new TraceSource("BeldaTia.AccessControl", SourceLevels.Warning);

		/// <summary>
		/// Gets the Trace source.
		/// </summary>
		/// <value>
		/// The Trace source.
		/// </value>
		public static TraceSource Trace
		{
			get
			{
				return traceSource;
			}
		}
	}
}
