namespace BeldaTia.Dal
{
	using System.Diagnostics;

	/// <summary>
	/// Internal class for tracing.
	/// </summary>
	internal class Log
	{
		/// <summary>
		/// The original trace source.
		/// </summary>
		private static TraceSource source = null;

		/// <summary>
		/// Gets the trace object for the business logic.
		/// </summary>
		public static TraceSource Trace
		{
			get
			{
				if (Log.source == null)
				{
					// Created on first use and then reused. Trace configuration refers to the
					// source name "BeldaTia.DAL".
					Log.source = new TraceSource("BeldaTia.DAL");
				}

				return Log.source;
			}
		}
	}
}
