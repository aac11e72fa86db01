using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces {
	/// <summary>
	/// Defines the message processor interface
	/// </summary>
	public interface IMessageProcessor {
		/// <summary>
		/// Processes the specified <see cref="RequestMessage"/>.
		/// </summary>
		/// <param name="message">The message.</param>
		void ProcessMessage(RequestMessage message);
	}
}
