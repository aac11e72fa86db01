/*
 * Contract to send an email and to test given SMTP server settings with a message, returning the
 * outcome as a bool.
 */
namespace BeldaTia.Common.Interfaces
{
    using BeldaTia.Common.Data;

    public interface IAlerter
    {
        void SendEmailMessage(EmailMessage email);
        bool TestSMPTSettings(EmailMessage email, NotificationsSettingsData serverSettings);
    }
}
