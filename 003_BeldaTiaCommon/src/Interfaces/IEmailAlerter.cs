using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
	/// <summary>
	/// The IEmailAlerter interface provides services for handling Email alerts.
	/// The client enqueues email messages to be sent by calling SendEmailMessage.
	/// The server is started and stopped via StartMessageSenderWorker and
	/// StopMessageSenderWorker respectively.
	/// </summary>
	public interface IEmailAlerter
	{
		/// <summary>
		/// This method enqueues an email alert message to be sent.
		/// </summary>
		/// <param name="email">Email message to send</param>
		void SendEmailMessage(EmailMessage email);

		/// <summary>
		/// StopMessageSenderWorker is called when the the email alert
		/// service is shutting down.  StopMessageSenderWorker will
		/// commit any email messages that are in the queue.
		/// </summary>
		void StopMessageSenderWorker();

		/// <summary>
		/// StartMessageSenderWorker is called when the email alert
		/// service is starting up.  The service looks at a database
		/// of unsent email messages and posts these to be sent.
		/// </summary>
		void StartMessageSenderWorker();
	}
}
