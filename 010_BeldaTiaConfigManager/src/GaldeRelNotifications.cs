/*
 * Reads and saves the GaldeRel notification settings: two on/off flags and two message texts kept
 * as items of the Config table, plus a list of administrator email addresses kept as rows of
 * tb_GaldeRelNotifications. GetGaldeRelNotificationData reads the four items through ConfigHelper,
 * then queries the address rows. SetGaldeRelNotificationData writes all of it in one serializable
 * transaction, updating the four items and then replacing the whole address list. In both methods
 * a SQLite failure is logged as a warning and rethrown.
 */
namespace BeldaTia.ConfigManager
{
    using System;
    using System.Data.SQLite;
    using System.Diagnostics;
    using System.Linq;

    using Common.Data;

    /// <summary>
    /// Provides functionality for managing GaldeRel notifications
    /// </summary>
    internal class GaldeRelNotifications
    {
        /// <summary>
        /// Returns the notification data for GaldeRel
        /// </summary>
        /// <returns></returns>
        public PolicyViolationNotificationData GetGaldeRelNotificationData()
        {
            PolicyViolationNotificationData data = new PolicyViolationNotificationData();
            data.NotifyAdministrators = ConfigHelper.GetItemBoolValue("GaldeRel_Notify_Admins");
            data.AdminMessage = ConfigHelper.GetItemValue("GaldeRel_Admin_Notification_Message");
            data.NotifyUsers = ConfigHelper.GetItemBoolValue("GaldeRel_Notify_Users");
            data.UserMessage = ConfigHelper.GetItemValue("GaldeRel_User_Notification_Message");
            try
            {
                // Each row's email_address column becomes one string, in the order the query
                // returns the rows.
                data.AdminNotificationEmails = ConfigurationDbHelper.ReadData(dataReader => dataReader["email_address"].ToString(),
                    "select email_address from tb_GaldeRelNotifications").ToList();
            }
            catch (SQLiteException e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to retrieve administrators notification emails for GaldeRel. {0}", e);
                // Rethrowing means the caller never receives the partly filled data object.
                throw;
            }
            return data;
        }

        /// <summary>
        /// Saves the notification data for GaldeRel
        /// </summary>
        /// <param name="notificationData"></param>
        /// <returns></returns>
        public bool SetGaldeRelNotificationData(PolicyViolationNotificationData notificationData)
        {
            // Starts true and is ANDed with each check below, so one statement that affects fewer
            // rows than expected makes the method return false; the transaction is still committed
            // in that case.
            bool success = true;
            SQLiteConnection conn = null;
            SQLiteTransaction trans = null;
            try
            {
                conn = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                conn.Open();
                // One transaction makes the item updates, the delete and the inserts commit or
                // roll back as a unit.
                trans = conn.BeginTransaction(System.Data.IsolationLevel.Serializable);
                // The same statement text is reused for all four items with new parameters; it
                // only updates existing rows, so an item missing from Config is not created and
                // its update affects zero rows.
                string sql = "update Config set [Value]= @value where [Item] = @item";
                using (var cmd = new SQLiteCommand(sql, conn, trans))
                {
                    cmd.Parameters.AddWithValue("@item", "GaldeRel_Notify_Admins");
                    cmd.Parameters.AddWithValue("@value", notificationData.NotifyAdministrators ? "Enabled" : "Disabled");

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                    // Greater than zero means at least one Config row with this item name was
                    // matched.
                    success &= cmd.ExecuteNonQuery() > 0;
                }
                using (var cmd = new SQLiteCommand(sql, conn, trans))
                {
                    cmd.Parameters.AddWithValue("@item", "GaldeRel_Admin_Notification_Message");
                    cmd.Parameters.AddWithValue("@value", notificationData.AdminMessage);

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                    success &= cmd.ExecuteNonQuery() > 0;
                }
                using (var cmd = new SQLiteCommand(sql, conn, trans))
                {
                    cmd.Parameters.AddWithValue("@item", "GaldeRel_Notify_Users");
                    cmd.Parameters.AddWithValue("@value", notificationData.NotifyUsers ? "Enabled" : "Disabled");

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                    success &= cmd.ExecuteNonQuery() > 0;
                }
                using (var cmd = new SQLiteCommand(sql, conn, trans))
                {
                    cmd.Parameters.AddWithValue("@item", "GaldeRel_User_Notification_Message");
                    cmd.Parameters.AddWithValue("@value", notificationData.UserMessage);

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                    success &= cmd.ExecuteNonQuery() > 0;
                }
                // The address list is replaced rather than merged; the delete's row count is
                // ignored because an empty table is a valid starting state.
                using (var cmd = new SQLiteCommand("delete from tb_GaldeRelNotifications", conn, trans))
                {
                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                    cmd.ExecuteNonQuery();
                }
                sql = "insert into tb_GaldeRelNotifications(email_address) values(@email)";
                // Addresses are inserted in list order; an empty list leaves the table empty after
                // the delete above.
                foreach (var email in notificationData.AdminNotificationEmails)
                {
                    using (var cmd = new SQLiteCommand(sql, conn, trans))
                    {
                        cmd.Parameters.AddWithValue("@email", email);

                        SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                        // Each insert must add exactly one row to keep success true.
                        success &= cmd.ExecuteNonQuery() == 1;
                    }
                }
                // Reached only if no SQLiteException was thrown; commits even when success has
                // become false.
                trans.Commit();
            }
            catch (SQLiteException e)
            {
                // Only SQLiteException is handled here; the rollback undoes every step done so far
                // in the transaction before the exception is rethrown.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update GaldeRel notification details. {0}", e);
                if (trans != null)
                {
                    trans.Rollback();
                }
                throw;
            }
            finally
            {
                // conn is still null if the connection constructor threw; otherwise it is closed
                // on both the success and the failure path.
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return success;
        }
    }
}
