/*
 * Sends a patch-update notice by email. Each call reads the current notification settings, builds
 * an EmailMessage addressed to the recipients listed there, and hands both message and settings to
 * the imported IMessageSender. Because settings are read on every call, a change to the recipients
 * applies from the next send on.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single,
        ConcurrencyMode = ConcurrencyMode.Single)] // Single threaded service
    [ErrorBehaviorAttribute(typeof(ErrorHandler))]
    public class EmailNotificationService : IEmailNotificationService
    {
        [Import]
        private IMessageSender MessageSender { get; set; }

        [Import]
        private INotificationsSettings NotificationsSettings { get; set; }

        public EmailNotificationService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize EmailNotificationService {0}", ex);
                throw;
            }
        }

        public void SendPatchesNotification(string messageBody, string subject)
        {
            using (new ActivityTracerScope(Log.Trace, "Sending email for patches update"))
            {
                try
                { 
                    // The whole settings object is passed to SendMessage along with the message,
                    // not only the recipients. If this returns null, the next line throws, and
                    // that error is logged and rethrown like any other failure.
                    var notificationsData = NotificationsSettings.GetNotificationsSettings();
                    var messageToSend = new EmailMessage() { Body = messageBody, Subject = subject, ToEmailAddresses = notificationsData.RecipientsEmails };

                    MessageSender.SendMessage(messageToSend, notificationsData);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to send email for patches update {0}", ex);
                    throw;
                }
            }
        }
    }
}
