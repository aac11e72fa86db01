using System.ComponentModel.Composition;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Alerter
{
    /// <summary>
    /// Composes notification e-mails for the administrators: the recipients are those of the
    /// notification settings, read on each call.
    /// </summary>
    [Export(typeof(MessageComposer))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class EmailMessageComposer : MessageComposer
    {
        private INotificationsSettings notificationsSettings;

        [ImportingConstructor]
        public EmailMessageComposer(INotificationsSettings notificationsSettings)
        {
            this.notificationsSettings = notificationsSettings;
        }

        public EmailMessage ComposeMessage(string messageBody, string subject)
        {
            return new EmailMessage
            {
                Subject = subject,
                Body = messageBody,
                ToEmailAddresses = notificationsSettings.GetNotificationsSettings().RecipientsEmails
            };
        }
    }
}
