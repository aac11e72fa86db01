/*
 * Loads and saves SMTP notification settings and the recipient address list from the configuration
 * store. GetNotificationsSettings never returns the stored SMTP password; it sends a fixed
 * placeholder, and on save that placeholder means "keep the current password".
 * GetNotificationsServerPassword is the path that decrypts the real value. Saving writes all
 * settings and recipients in one ConfigUpdateHelper transaction and, after commit, signals a named
 * system event to announce the change.
 */
using System.ComponentModel.Composition;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    [Export(typeof(INotificationsSettings))]
    public class NotificationsSettings : INotificationsSettings
    {
        /// <summary>
        /// The placeholder is compared ignoring case, both when saving and when reading the
        /// password back.
        /// </summary>
        private const string DummyPassword = "<DummyPassword>";

        public NotificationsSettingsData GetNotificationsSettings()
        {
            string encryptedPassword = ConfigHelper.GetItemValue("Notifications_Smtp_Password");

            NotificationsSettingsData notificationsSettingsData = new NotificationsSettingsData
            {
                FromEmailAddress = ConfigHelper.GetItemValue("Notifications_Email_Address"),
                Name = ConfigHelper.GetItemValue("Notifications_Smtp_Server"),
                Port = ConfigHelper.GetItemIntValue("Notifications_Smtp_Port"),
                RequiresAuthentication = ConfigHelper.GetItemBoolValue("Notifications_Smtp_Requires_Authentication"),
                Username = ConfigHelper.GetItemValue("Notifications_Smtp_Username"),
                Password = DummyPassword,
                EnableSsl = ConfigHelper.GetItemBoolValue("Notifications_Smtp_Enable_SSL")
            };


            // Recipients come from their own table, one address per row.
            notificationsSettingsData.RecipientsEmails =
                ConfigurationDbHelper.ReadData(
                    dataReader => dataReader["email_address"].ToString(), "select email_address from tb_NotificationEmailList");

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting notifications settings: {0}", notificationsSettingsData);

            return notificationsSettingsData;
        }

        public bool SetNotificationsSettings(NotificationsSettingsData settings)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting notifications settings: {0}", settings);
            using (var updateHelper = new ConfigUpdateHelper())
            {
                try
                {
                    updateHelper.SetItemValue("Notifications_Email_Address", settings.FromEmailAddress);
                    updateHelper.SetItemValue("Notifications_Smtp_Server", settings.Name);
                    updateHelper.SetItemIntValue("Notifications_Smtp_Port", settings.Port);
                    updateHelper.SetItemBoolValue("Notifications_Smtp_Requires_Authentication", settings.RequiresAuthentication);
                    updateHelper.SetItemValue("Notifications_Smtp_Username", settings.Username);
                    updateHelper.SetItemBoolValue("Notifications_Smtp_Enable_SSL", settings.EnableSsl);

                    // Only a value that differs from the placeholder, ignoring case, replaces the
                    // stored password, and it is encrypted before storing.
                    if (string.Compare(settings.Password, DummyPassword, true) != 0)
                    {
                        updateHelper.SetItemValue("Notifications_Smtp_Password", BasicEncryptionHelper.Encrypt(settings.Password));
                    }

                    // The recipient table is emptied and refilled, so the submitted list replaces
                    // the stored one entirely; RecipientsEmails must not be null.
                    updateHelper.ExecuteNonQuery("delete from tb_NotificationEmailList");

                    foreach (var email in settings.RecipientsEmails)
                    {
                        updateHelper.ExecuteNonQuery("insert into tb_NotificationEmailList(email_address) values (@email)",
                            new SQLiteParameter("@email", email));
                    }

                    // The change event below is raised only after a successful commit.
                    updateHelper.CommitTransaction();

                    this.NotifyAlertingSettingsChanged();
                }
                catch (SQLiteException)
                {
                    // Rollback undoes every setting and recipient written above, and the error is
                    // then rethrown to the caller.
                    updateHelper.RollbackTransaction();
                    throw;
                }
            }

            return true;
        }

        public string GetNotificationsServerPassword()
        {
            string retval = string.Empty;

            string password = ConfigHelper.GetItemValue("Notifications_Smtp_Password");
            // The result is empty when nothing is stored or when the stored text is the
            // placeholder itself.
            if (!string.IsNullOrWhiteSpace(password) && string.Compare(password, DummyPassword, true) != 0)
            {
                retval = BasicEncryptionHelper.Decrypt(password);
            }

            return retval;
        }

        private void NotifyAlertingSettingsChanged()
        {
            // A named auto-reset event can be opened by other processes under the same name; Set
            // releases one waiting thread and then resets.
            EventWaitHandle alertServiceEvent = new EventWaitHandle(false, EventResetMode.AutoReset, "BeldaTiaAlertingSettingsChangedEvent");
            alertServiceEvent.Set();
        }
    }
}
