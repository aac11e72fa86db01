using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IMessageSender
    {
        /// <summary>
        /// This overload takes the notification settings explicitly instead of the configured
        /// server settings.
        /// </summary>
        bool SendMessage(EmailMessage email, NotificationsSettingsData settings);

        /// <summary>
        /// Sends an email message by trying to establish communication with the emailSettings
        /// received from GetEmailServerSettingsData.
        /// Subject and blind carbon copy may be specified in the email message.
        /// </summary>
        /// <param name="email">Email message with subject and blind carbon copies.</param>
        /// <returns>True if the send operation is successful, false otherwise</returns>
        bool SendMessage(EmailMessage email);

        /// <summary>
        /// Checks the given server settings and returns true on success.
        /// </summary>
        bool TestSettings(NotificationsSettingsData serverSettings);
    }
}
