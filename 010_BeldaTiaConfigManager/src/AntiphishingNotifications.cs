/*
 * Reads and writes the antiphishing notification settings. These are two on/off flags and two
 * message texts kept as rows of the Config table, plus the administrator email list kept in
 * tb_AntiphishingNotifications. Reading goes through ConfigHelper for the four settings and
 * ConfigurationDbHelper for the emails. Writing opens its own SQLite connection and runs every
 * update, the wipe of the email table and the re-inserts in one transaction, so they commit or
 * roll back together. In both directions a SQLiteException is logged as a warning and rethrown.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
    internal class AntiphishingNotifications
    {
        /// <summary>
        /// Builds the result from four Config lookups plus one email query. ToList forces the whole
        /// read inside the try, so an error raised while the rows are enumerated is also caught and
        /// logged here.
        /// </summary>
        public PolicyViolationNotificationData GetAntiphishingNotificationData()
        {
            var result = new PolicyViolationNotificationData();

            result.NotifyAdministrators = ConfigHelper.GetItemBoolValue("Antiphishing_Notify_Admins");
            result.AdminMessage = ConfigHelper.GetItemValue("Antiphishing_Admin_Notification_Message");

            result.NotifyUsers = ConfigHelper.GetItemBoolValue("Antiphishing_Notify_Users");
            result.UserMessage = ConfigHelper.GetItemValue("Antiphishing_User_Notification_Message");

            try
            {
                result.AdminNotificationEmails = ConfigurationDbHelper.ReadData(r => r["email_address"].ToString(),
                    "select email_address from tb_AntiphishingNotifications").ToList();
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0,
                    "Failed to retrieve administrators notification emails for Antiphishing. {0}", ex);
                // Rethrowing means the caller never gets a result with a silently empty email
                // list.
                throw;
            }

            return result;
        }


        /// <summary>
        /// Returns true only when each of the four Config updates touched at least one row and each
        /// email insert added exactly one row. A false result is still committed: if the
        /// Antiphishing_Notify_Users row is missing, that update affects 0 rows and result turns
        /// false, but the other changes are saved anyway.
        /// </summary>
        public bool SetAntiphishingNotificationData(PolicyViolationNotificationData notificationData)
        {
            const string itemVariableName = "@item";
            const string valueVariableName = "@value";

            var result = true;
            SQLiteConnection connection = null;
            SQLiteTransaction transaction = null;

            try
            {
                connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                connection.Open();
                // Every command below is bound to this one serializable transaction, so readers
                // never see the email table half rebuilt.
                transaction = connection.BeginTransaction(System.Data.IsolationLevel.Serializable);

                // One parameterised statement is reused for all four settings, with only the item
                // name and value rebound each time.
                var query = "update Config set [Value]= " + valueVariableName + " where [Item] = " + itemVariableName;

                using (var command = new SQLiteCommand(query, connection, transaction))
                {
                    command.Parameters.AddWithValue(itemVariableName, "Antiphishing_Notify_Admins");
                    // Booleans are stored as the strings Enabled or Disabled rather than as
                    // numbers.
                    command.Parameters.AddWithValue(valueVariableName,
                        notificationData.NotifyAdministrators ? "Enabled" : "Disabled");

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                    // The &= keeps running the later updates after one fails to match, and only
                    // records the failure.
                    result &= command.ExecuteNonQuery() > 0;
                }

                using (var command = new SQLiteCommand(query, connection, transaction))
                {
                    command.Parameters.AddWithValue(itemVariableName, "Antiphishing_Admin_Notification_Message");
                    command.Parameters.AddWithValue(valueVariableName, notificationData.AdminMessage);

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                    result &= command.ExecuteNonQuery() > 0;
                }

                using (var command = new SQLiteCommand(query, connection, transaction))
                {
                    command.Parameters.AddWithValue(itemVariableName, "Antiphishing_Notify_Users");
                    command.Parameters.AddWithValue(valueVariableName,
                        notificationData.NotifyUsers ? "Enabled" : "Disabled");

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                    result &= command.ExecuteNonQuery() > 0;
                }

                using (var command = new SQLiteCommand(query, connection, transaction))
                {
                    command.Parameters.AddWithValue(itemVariableName, "Antiphishing_User_Notification_Message");
                    command.Parameters.AddWithValue(valueVariableName, notificationData.UserMessage);

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                    result &= command.ExecuteNonQuery() > 0;
                }

                // The list is replaced wholesale, so emails missing from the input are removed.
                // The affected-row count is ignored because an already empty table legitimately
                // deletes 0 rows.
                using (var command = new SQLiteCommand("delete from tb_AntiphishingNotifications", connection, transaction))
                {
                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                    command.ExecuteNonQuery();
                }

                query = "insert into tb_AntiphishingNotifications(email_address) values(@email)";
                // AdminNotificationEmails must not be null. An empty list commits an empty email
                // table.
                foreach (var email in notificationData.AdminNotificationEmails)
                {
                    using (var command = new SQLiteCommand(query, connection, transaction))
                    {
                        command.Parameters.AddWithValue("@email", email);

                        SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                        result &= command.ExecuteNonQuery() == 1;
                    }
                }

                transaction.Commit();
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0,
                    "Failed to update Antiphishing notification details. {0}", ex);

                // transaction is still null if Open or BeginTransaction itself failed, so there is
                // nothing to roll back.
                if (transaction != null)
                {
                    transaction.Rollback();
                }

                throw;
            }
            finally
            {
                // Runs on success and failure alike, so the connection opened above is closed on
                // every path.
                if (connection != null)
                {
                    connection.Close();
                }
            }

            return result;
        }
    }
}
