using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces {
	/// <summary>
	/// Interface used by Logging Engine component
	/// </summary>
	public interface ILoggingProcessor {
		/// <summary>
		/// Determines if the request specified should be logged
		/// </summary>
		/// <param name="message">The request message</param>
		/// <returns>True if it must be logged</returns>
		bool ShouldLog (RequestMessage message);

		/// <summary>
		/// Updates the Full URL for the specified message, only if necessary and logging properties are enabled
		/// </summary>
		/// <param name="message">The message.</param>
		void UpdateFullUrl(RequestMessage message);
	}
}
