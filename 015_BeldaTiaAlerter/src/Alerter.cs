/*
 * Sends e-mail alerts over SMTP, either queued on a background worker or at once on the caller's
 * thread. Queued messages enter through SendEmailMessage(EmailMessage), which hands them to the
 * worker. The worker then calls the Object-state overload, which reads the stored alerting
 * settings and password at send time and passes them to the shared SMTP routine. The immediate
 * paths (TestSMPTSettings and both SendMessage overloads) call that same routine directly and
 * return whether any recipient was sent to. Start and Stop, or their StartMessageSenderWorker and
 * StopMessageSenderWorker aliases, control the worker that owns the queue.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Alerter
{
    /// <summary>
    /// Shared creation policy means the IServiceModule, IAlerter, IEmailAlerter and IMessageSender
    /// exports resolve to one instance, so queued e-mails and Start/Stop act on the same worker.
    /// </summary>
    [Export(typeof(IServiceModule))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IAlerter))]
    [Export(typeof(IEmailAlerter))]
    [Export(typeof(IMessageSender))]
    public class Alerter : IAlerter, IEmailAlerter, IMessageSender, IServiceModule
    {
        #region private members

        /// <summary>
        /// Worker that runs queued sends; Start and Stop drive it, and
        /// SendEmailMessage(EmailMessage) feeds it.
        /// </summary>
        private QueuedBackgroundWorker queuedWorker = new QueuedBackgroundWorker();

        #endregion

        #region Import

        /// <summary>
        /// Source of the stored alerting settings and server password, read on every send by both
        /// the queued path and SendMessage(EmailMessage).
        /// </summary>
        [Import]
        public IGeneralSettings GeneralSettings { get; set; }

        #endregion

        #region IServiceModule implementation

        public void Start()
        {
            using (new ActivityTracerScope(Log.Trace, "Starting alerter notification service"))
            {
                queuedWorker.Start();
            }
        }

        public void Stop()
        {
            using (new ActivityTracerScope(Log.Trace, "Stopping alerter notification service"))
            {
                queuedWorker.Stop(true);
            }
        }

        #endregion

        #region IAlerter implementation

        public void SendEmailMessage(EmailMessage email)
        {
            // The trace text reads email.Subject, so email must not be null; a null recipient list
            // is shown as the word null.
            using (new ActivityTracerScope(Log.Trace, String.Format("Sending email message send subject: {0}, to: {1}", email.Subject, email.ToEmailAddresses != null ? String.Join(", ", email.ToEmailAddresses) : "null")))
            {
                // Only queues the message, and settings are read later on the worker, so settings
                // stored before the item runs are the ones used. Any failure is logged there and
                // never reported back to this caller.
                queuedWorker.QueueWorkItem(SendEmailMessage, email);
            }
        }

        public Boolean TestSMPTSettings(EmailMessage email, NotificationsSettingsData serverSettings)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Sending test email message server: {0}, port: {1}", serverSettings.Name, serverSettings.Port)))
            {
                // Sends synchronously with the passed settings, bypassing both the stored settings
                // and the queue.
                return SendEmailMessage(email, serverSettings);
            }
        }

        #endregion

        #region IEmailAlerter implementation

        public void StartMessageSenderWorker()
        {
            Start();
        }

        public void StopMessageSenderWorker()
        {
            Stop();
        }

        #endregion

        #region IMessageSender implementation

        /// <summary>
        /// Sends at once on the caller's thread with the given settings.
        /// </summary>
        public bool SendMessage(EmailMessage email, NotificationsSettingsData settings)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Sending email message server: {0}, port: {1}", settings.Name, settings.Port)))
            {
                return SendEmailMessage(email, settings);
            }
        }

        /// <summary>
        /// Sends at once on the caller's thread with the stored alerting settings and password.
        /// </summary>
        public bool SendMessage(EmailMessage email)
        {
            var notificationsSettings = GeneralSettings.GetAlertingSettings();
            // The password is read separately and copied onto the settings object before sending.
            notificationsSettings.Password = GeneralSettings.GetAlertingServerPassword();
            return SendMessage(email, notificationsSettings);
        }

        /// <summary>
        /// Sends a test message to the recipients of the given settings through their server.
        /// </summary>
        public bool TestSettings(NotificationsSettingsData serverSettings)
        {
            // Recipients come from the settings themselves, so the test goes to the addresses
            // configured with that server.
            var email = new EmailMessage
            {
                Subject = "WebMonitor SMTP settings test",
                Body = "This message was sent by WebMonitor to test the SMTP settings.",
                ToEmailAddresses = serverSettings.RecipientsEmails
            };
            return SendMessage(email, serverSettings);
        }

        #endregion

        #region private methods

        private void SendEmailMessage(Object state)
        {
            using (new ActivityTracerScope(Log.Trace, "Getting alerting settings and sending email message"))
            {
                try
                {
                    // Settings are fetched here, once per item, not at the time the message was
                    // queued.
                    var notificationsSettings = GeneralSettings.GetAlertingSettings();
                    notificationsSettings.Password = GeneralSettings.GetAlertingServerPassword();
                    // The state is the EmailMessage queued by SendEmailMessage(EmailMessage); the
                    // bool result is dropped because the callee already logs each failure.
                    SendEmailMessage((EmailMessage)state, notificationsSettings);
                }
                catch (Exception ex)
                {
                    // Catches failures while reading settings, or from the cast, so the exception
                    // does not leave this work item; send failures are handled inside the callee.
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Getting alerting settings failed, exception: {0}", ex);
                }
            }
        }

        /// <summary>
        /// Builds one MailMessage and sends it once per recipient, with a single address in To each
        /// time. Returns true if at least one send succeeded; every failure is logged, not thrown.
        /// </summary>
        private Boolean SendEmailMessage(EmailMessage email, NotificationsSettingsData settings)
        {
            Boolean isSuccess = false;
            try
            {
                var smtpClient = new SmtpClient(settings.Name, settings.Port);

                // Credentials and EnableSsl are set only when authentication is required;
                // otherwise the client keeps its defaults for both.
                if (settings.RequiresAuthentication)
                {
                    smtpClient.Credentials = new NetworkCredential(settings.Username, settings.Password);
                    smtpClient.EnableSsl = settings.EnableSsl;
                }

                var mailMessage = new MailMessage();
                mailMessage.Subject = email.Subject;
                mailMessage.Body = email.Body;
                mailMessage.From = new MailAddress(settings.FromEmailAddress);
                if (email.Attachments != null)
                {
	                foreach (var attachment in email.Attachments)
	                {
		                // Each attachment body is wrapped in a MemoryStream and named with
		                // attachment.Name.
		                mailMessage.Attachments.Add(new Attachment(new MemoryStream(attachment.Body), attachment.Name));
	                }
                }

                if (email.ToEmailAddresses != null)
                {
                    foreach (string to in email.ToEmailAddresses)
                    {
                        // An address that MailAddress cannot parse throws here; the outer handler
                        // catches it, so no later recipient is tried.
                        mailMessage.To.Add(new MailAddress(to));
                        try
                        { 
                            smtpClient.Send(mailMessage);
                            isSuccess = true;
                        }
                        catch (SmtpFailedRecipientsException ex)
                        {
                            // SmtpFailedRecipientsException derives from SmtpException, so it has
                            // to be caught first; a rejected recipient is logged and the loop
                            // moves on.
                            Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Unable to send email message to: {0}, exception: {1}", to, ex);
                        }
                        catch (SmtpException ex)
                        {
                            Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Unable to send email message to: {0}, exception: {1}", to, ex);
                            // Any other SMTP error stops sending to the remaining recipients.
                            break;
                        }
                        // Clearing To keeps each send to one address. For example, with [a, b, c]
                        // where b is rejected, a and c are still sent and the result is true.
                        mailMessage.To.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "SendEmailMessage thrown and exception: {0}", ex);
            }
            // False when the recipient list is null or empty, or when every attempt failed.
            return isSuccess;
        }

        #endregion
    }
}
