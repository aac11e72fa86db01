/*
 * Reads and writes policy records kept in three SQLite tables: a main policy table, a users table
 * and a notification-email table. The table names come from the protected fields and are formatted
 * into each SQL string, while values are passed as parameters. The public methods open their own
 * connection and Serializable transaction; on SQLiteException they log a warning, roll back and
 * rethrow. The protected update and remove helpers run on a connection and transaction the caller
 * supplies, so their statements commit together with the caller's. The policy whose ID equals
 * defaultPolicyGuid is kept out of reordering, state changes, deletion and user changes.
 */
using system = global::System;
using collections = global::System.Collections.Generic;
using diagnostics = global::System.Diagnostics;
using data = global::System.Data;
using sqlite = global::System.Data.SQLite;
using linq = global::System.Linq;
using text = global::System.Text;
using webmoncommon = global::BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager {

    /// <summary>
    /// Groups together similar methods for retrieving/updating/removing policies
    /// This class is NOT threadsafe.
    /// </summary>
    public class PoliciesBase {

        /// <summary>
        /// Table name for the base policy
        /// </summary>
        protected string basePolicyTableName = string.Empty;

        /// <summary>
        /// Table name for the base policy users
        /// </summary>
        protected string basePolicyUsersTableName = string.Empty;

        /// <summary>
        /// Table name for the base policy notifications
        /// </summary>
        protected string basePolicyNotificationsTableName = string.Empty;

        /// <summary>
        /// Guid for the default policy
        /// </summary>
        protected system.Guid defaultPolicyGuid = system.Guid.Empty;

        /// <summary>
        /// Re-orders policies (writes the order of the policies given to the db)
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public virtual bool ReorderPolicies(collections.IEnumerable<webmoncommon.PolicySettingsInformation> list)
        {
            // Both start as null so the catch and finally blocks can tell how far setup got before
            // a failure.
            sqlite.SQLiteConnection dbConnection = null;
            sqlite.SQLiteTransaction transaction = null;

            try
            {
                dbConnection = new sqlite.SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                dbConnection.Open();
                // Serializable isolation makes the batch of order updates one unit: either every
                // row gets its new order or, after the rollback below, none does.
                transaction = dbConnection.BeginTransaction(data.IsolationLevel.Serializable);

                // Copies the input into a new list, so removing the default policy below leaves
                // the caller's sequence untouched.
                var updatedPolicies = new collections.List<webmoncommon.PolicySettingsInformation>(list);
                // FindIndex returns -1 when no entry has the default ID, and then nothing is
                // removed.
                var defaultPolicyIndex = updatedPolicies.FindIndex(pol => pol.ID == defaultPolicyGuid);
                if (defaultPolicyIndex != -1)
                {
                    // The default policy's order is never rewritten, so it keeps its stored
                    // position wherever the caller placed it in the list.
                    updatedPolicies.RemoveAt(defaultPolicyIndex); // remove the default policy from the list
                }

                foreach (var policy in updatedPolicies)
                {
                    // Each policy's own Order value is written, not its position in the list. For
                    // example, B (Order 3) followed by A (Order 7) stores 3 for B and 7 for A.
                    // lower() on both sides makes the ID match independent of letter case.
                    string sqLiteCommand = string.Format("UPDATE {0} SET [order] = @index WHERE lower(id) = lower(@id)", this.basePolicyTableName);

                    using (sqlite.SQLiteCommand cmd = new sqlite.SQLiteCommand(sqLiteCommand, dbConnection, transaction))
                    {
                        cmd.Parameters.AddWithValue("@id", policy.ID.ToString());
                        cmd.Parameters.AddWithValue("@index", policy.Order);

                        SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                        // A policy ID that matches no row updates zero rows without error, so
                        // unknown IDs are passed over silently.
                        cmd.ExecuteNonQuery();
                    }
                }

                // Commit runs only after every update has executed; an exception before it leaves
                // the transaction uncommitted for the rollback in the catch block.
                transaction.Commit();
            }
            catch (sqlite.SQLiteException e)
            {
                // Only SQLite errors are logged and rolled back here, and the rethrow hands the
                // same exception on to the caller.
                Log.Trace.TraceEvent(diagnostics.TraceEventType.Warning, 0, "Failed to reorder {0} list. {1}", this.GetType().Name, e);
                if (transaction != null)
                {
                    transaction.Rollback();
                }

                throw;
            }
            finally
            {
                if (dbConnection != null)
                {
                    // Runs on both the success and failure paths, after Commit or Rollback, so the
                    // connection is closed even when the exception is rethrown.
                    dbConnection.Close();
                }
            }

            // Failures leave through the rethrow, so this method either returns true or throws.
            return true;
        }

        /// <summary>
        /// Sets the state (enabled / disabled) for the policy with the given ID (setting the default policy is not allowed)
        /// </summary>
        /// <param name="id">policy ID</param>
        /// <param name="flag">Enable or Disable</param>
        /// <returns></returns>
        public virtual bool SetPolicyState(system.Guid id, bool flag)
        {
            sqlite.SQLiteConnection dbConnection = null;
            sqlite.SQLiteTransaction transaction = null;

            try
            {
                // The default policy's state is never changed. The check runs before any
                // connection is opened, so this early false does no database work and the finally
                // block sees a null connection.
                if (id == this.defaultPolicyGuid)
                {
                    return false;
                }

                dbConnection = new sqlite.SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                dbConnection.Open();
                transaction = dbConnection.BeginTransaction(data.IsolationLevel.Serializable);

                // Follows the same pattern as the reorder update but changes only the enabled
                // column.
                string sqLiteCommand = string.Format("UPDATE {0} SET [enabled] = @state WHERE lower(id) = lower(@id)", this.basePolicyTableName);

                using (sqlite.SQLiteCommand cmd = new sqlite.SQLiteCommand(sqLiteCommand, dbConnection, transaction))
                {
                    cmd.Parameters.AddWithValue("@id", id.ToString());
                    // The flag is stored as the text of bool.ToString(), "True" or "False".
                    // GetPolicies and GetBasePolicyData compare it with "true" ignoring case.
                    cmd.Parameters.AddWithValue("@state", flag.ToString());

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                    // An ID with no matching row changes nothing yet still reaches Commit, so true
                    // is returned for unknown IDs as well.
                    cmd.ExecuteNonQuery();
                }

                transaction.Commit();
            }
            catch (sqlite.SQLiteException e)
            {
                // The log entry records the type name, the ID and the requested flag before the
                // rollback and rethrow.
                Log.Trace.TraceEvent(diagnostics.TraceEventType.Warning, 0, "Failed to set state for {0} policy with ID {1} to {2}. {3}", this.GetType().Name, id, flag, e);
                if (transaction != null)
                {
                    transaction.Rollback();
                }

                throw;
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Returns a list with all policies
        /// </summary>
        /// <returns></returns>
        public virtual collections.IEnumerable<webmoncommon.PolicySettingsInformation> GetPolicies()
        {
            // Starts as an empty list but is replaced by the helper's result inside the try block.
            collections.IList<webmoncommon.PolicySettingsInformation> policies = new collections.List<webmoncommon.PolicySettingsInformation>();

            // The INNER JOIN yields one row per user of a policy, so a policy with three users
            // arrives as three rows. A policy with no rows in the users table is left out of the
            // result entirely. Rows come highest order first.
            string query = @"SELECT policies.id, policies.name, policies.enabled, policies.[order], policiesUsers.name as userName, policiesUsers.item_type as userType 
                           FROM {0} as policies
                           INNER JOIN {1} as policiesUsers ON lower(policiesUsers.parent_id) = lower(policies.id)
                           ORDER BY policies.[order] DESC";
            try
            {
                // Each row becomes its own policy object holding a single user, and the loop below
                // merges them. IsActive is true only when the enabled text equals "True" in any
                // letter case. IsDefault compares the ID text with defaultPolicyGuid ignoring
                // case.
                policies = ConfigurationDbHelper.ReadData<webmoncommon.PolicySettingsInformation>(dataReader => new webmoncommon.PolicySettingsInformation
                {
                    ID = dataReader.GetGuid("id"),
                    Name = dataReader["name"].ToString(),
                    IsActive = string.Compare(dataReader["enabled"].ToString(), true.ToString(), true) == 0,
                    IsDefault = string.Compare(dataReader.GetGuid("id").ToString(), this.defaultPolicyGuid.ToString(), true) == 0,
                    Order = dataReader.GetInt32("order"),
                    Users = new collections.List<webmoncommon.UserEntity>()
                        {
                            new webmoncommon.UserEntity()
                            {
                                // The user type text is converted back with ToUserEntityType, the
                                // counterpart of the UserEntityTypeToString used when users are
                                // inserted.
                                Value = dataReader["userName"].ToString(),
                                EntityType = dataReader["userType"].ToString().ToUserEntityType()
                            }
                        },
                }, string.Format(query, this.basePolicyTableName, this.basePolicyUsersTableName));

                // consolidate rows with the same policyId
                webmoncommon.PolicySettingsInformation lastPolicy = null;
                // Duplicates are collected here and removed after the loop, because removing items
                // from a List while foreach walks it throws InvalidOperationException.
                collections.List<webmoncommon.PolicySettingsInformation> policiesToRemove = new collections.List<webmoncommon.PolicySettingsInformation>();
                foreach (webmoncommon.PolicySettingsInformation policy in policies)
                {
                    // Only neighbouring rows are merged. The first row of a run becomes
                    // lastPolicy, and each following row with the same ID adds its users to it.
                    // For example, rows A(u1), A(u2), B(u3) give A with users u1 and u2, and B
                    // with u3; the second A row is marked for removal.
                    if (lastPolicy != null && policy.ID == lastPolicy.ID)
                    {
                        // Builds a new list from the users gathered so far, appends this row's
                        // users and assigns it back, keeping the users in row order.
                        collections.List<webmoncommon.UserEntity> users = new collections.List<webmoncommon.UserEntity>(lastPolicy.Users);
                        users.AddRange(policy.Users);
                        lastPolicy.Users = users;
                        policiesToRemove.Add(policy);
                    }
                    else
                    {
                        lastPolicy = policy;
                    }
                }

                // Removes the row objects whose users were folded into an earlier entry.
                foreach (var policy in policiesToRemove)
                {
                    policies.Remove(policy);
                }
            }
            catch (sqlite.SQLiteException e)
            {
                // Read failures are logged with the type name and rethrown; nothing was written,
                // so there is nothing to roll back.
                Log.Trace.TraceEvent(diagnostics.TraceEventType.Warning, 0, "Failed to retrieve {0} list. {1}", this.GetType().Name, e);
                throw;
            }

            // Holds one entry per policy that has at least one user row, in descending order.
            return policies;
        }

        #region Base Policy Members
        /// <summary>
        /// Returns the basic policy info for a specific policy ID - the name, description and users
        /// </summary>
        /// <param name="basePolicyData"></param>
        /// <param name="id"></param>
        protected void GetBasePolicyData(webmoncommon.BasePolicyData basePolicyData, system.Guid id)
        {
            // 1: read general policy info
            collections.IList<webmoncommon.BasePolicyData> basePolData = ConfigurationDbHelper.ReadData<webmoncommon.BasePolicyData>(dataReader => new webmoncommon.BasePolicyData()
            {
                ID = new system.Guid(dataReader["id"].ToString()),
                Name = dataReader["name"].ToString(),
                Description = dataReader["description"].ToString(),
                IsActive = "true".Equals(dataReader["enabled"].ToString(), system.StringComparison.InvariantCultureIgnoreCase),
                PolicyViolationNotification = new webmoncommon.PolicyViolationNotificationData()
                {
                    NotifyUsers = "true".Equals(dataReader["notify_users"].ToString(), system.StringComparison.InvariantCultureIgnoreCase),
                    NotifyAdministrators = "true".Equals(dataReader["notify_admins"].ToString(), system.StringComparison.InvariantCultureIgnoreCase),
                    AdminMessage = dataReader["admin_notification_message"].ToString(),
                    UserMessage = dataReader["user_notification_message"].ToString(),
                },
            },
            string.Format(
                @"select id, name, description, enabled , notify_users, notify_admins, 
                    admin_notification_message, user_notification_message from {0} where lower(id)=@id", basePolicyTableName),
            new[] { new sqlite.SQLiteParameter("@id", id.ToString()) });

            // If no row exists for the ID, the caller's object stays exactly as passed in and no
            // users or emails are read. The query compares lower(id) with the parameter unchanged;
            // Guid.ToString() produces lower-case hex, so the two match. Only the first row is
            // copied.
            if (basePolData.Count > 0)
            {
                basePolicyData.ID = basePolData[0].ID;
                basePolicyData.Name = basePolData[0].Name;
                basePolicyData.Description = basePolData[0].Description;
                basePolicyData.IsActive = basePolData[0].IsActive;
                // The notification object read from the row is attached as is, and step 3 adds the
                // email list to this same object.
                var baseNotifyData = basePolData[0].PolicyViolationNotification;
                basePolicyData.PolicyViolationNotification = baseNotifyData;

                // IsDefault is only ever set to true here; for other policies it keeps whatever
                // value the caller's object already had.
                if (basePolicyData.ID.Equals(this.defaultPolicyGuid))
                {
                    basePolicyData.IsDefault = true;
                }

                // 2: read the users for this policy
                basePolicyData.Users = ConfigurationDbHelper.ReadData(dataReader => new webmoncommon.UserEntity()
                {
                    Value = dataReader["name"].ToString(),
                    EntityType = dataReader["item_type"].ToString().ToUserEntityType()
                },
                    string.Format("select name, item_type from {0} where lower(parent_id)=@id", this.basePolicyUsersTableName),
                    new[] { new sqlite.SQLiteParameter("@id", id.ToString()) });

                // 3: read the notification emails for this policy
                var notificationEmails = ConfigurationDbHelper.ReadData(dataReader => dataReader["email_address"].ToString(),
                    string.Format("select email_address from {0} where lower(parent_id)=@id", this.basePolicyNotificationsTableName),
                    new[] { new sqlite.SQLiteParameter("@id", id.ToString()) });

                // The emails go onto the notification object assigned above, so step 1 must run
                // before this step.
                basePolicyData.PolicyViolationNotification.AdminNotificationEmails = notificationEmails;
            }
        }

        /// <summary>
        /// Removes policy info for a given policy
        /// </summary>
        /// <param name="id"></param>
        /// <param name="connection"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        protected bool RemoveBasePolicyData(system.Guid id, sqlite.SQLiteConnection connection, sqlite.SQLiteTransaction transaction)
        {
            // Deleting the default policy is refused by throwing before any SQL runs, so the
            // caller gets an exception rather than a false result.
            if (id.Equals(this.defaultPolicyGuid))
            {
                throw new system.ApplicationException(string.Format("Default {0} policy with ID {1} cannot be deleted", this.GetType().Name, id));
            }

            // The notification and user rows are removed first and the main policy row last. All
            // three run on the caller's connection and transaction, so they commit or roll back
            // with the caller's other work.
            this.RemoveBasePolicyNotifications(id, connection, transaction);
            this.RemoveBasePolicyUsers(id, connection, transaction);
            this.RemoveBasePolicyDataHelper(id, connection, transaction);

            // Returned whenever none of the deletes threw; an unknown ID deletes nothing and still
            // returns true.
            return true;
        }

        /// <summary>
        /// Updates policy information
        /// </summary>
        /// <param name="policy"></param>
        /// <param name="connection"></param>
        /// <param name="transaction"></param>
        protected void UpdateBasePolicyData(webmoncommon.BasePolicyData policy, sqlite.SQLiteConnection connection, sqlite.SQLiteTransaction transaction)
        {
            // Must run first: for a new policy it generates policy.ID, and the user and email
            // inserts that follow use that ID as parent_id.
            this.UpdateBasePolicyDataHelper(policy, connection, transaction);
            // Users are replaced before the notification emails. Each step deletes the existing
            // rows and then inserts the current list.
            this.UpdateBasePolicyUsers(policy, connection, transaction);
            this.UpdateBasePolicyNotifications(policy, connection, transaction);
        }

        private void UpdateBasePolicyUsers(webmoncommon.BasePolicyData policy, sqlite.SQLiteConnection connection, sqlite.SQLiteTransaction transaction)
        {
            // The default policy's user rows are never touched here, so its stored users stay
            // whatever policy.Users holds.
            if (!policy.ID.Equals(this.defaultPolicyGuid))
            {
                // Delete-then-insert replaces the whole user set. Duplicates in policy.Users
                // become duplicate rows. An empty list leaves the policy with no user rows, which
                // drops it from GetPolicies' inner join.
                this.RemoveBasePolicyUsers(policy.ID, connection, transaction);
                foreach (var user in policy.Users)
                {
                    string sqliteCmdInsertString = string.Format("INSERT INTO {0} (parent_id, name, item_type) VALUES (@parent, @user, @type)", this.basePolicyUsersTableName);
                    // The entity type is stored as text, and GetPolicies and GetBasePolicyData
                    // convert it back with ToUserEntityType.
                    string userType = user.EntityType.UserEntityTypeToString();

                    using (sqlite.SQLiteCommand cmd = new sqlite.SQLiteCommand(sqliteCmdInsertString, connection, transaction))
                    {
                        cmd.CommandText = sqliteCmdInsertString;
                        // parent_id is written as the lower-case text of Guid.ToString(), which
                        // matches the lower() comparisons used by the reads and deletes.
                        cmd.Parameters.AddWithValue("@parent", policy.ID.ToString());
                        cmd.Parameters.AddWithValue("@user", user.Value);
                        cmd.Parameters.AddWithValue("@type", userType);

                        SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        private void RemoveBasePolicyUsers(system.Guid id, sqlite.SQLiteConnection connection, sqlite.SQLiteTransaction transaction)
        {
            // Deletes every user row whose parent_id matches the ID in any letter case; when there
            // are none, nothing happens.
            string sqliteCmdDeleteString = string.Format("DELETE FROM {0} WHERE lower(parent_id) = lower(@parent)", this.basePolicyUsersTableName);
            using (sqlite.SQLiteCommand cmd = new sqlite.SQLiteCommand(sqliteCmdDeleteString, connection, transaction))
            {
                cmd.Parameters.AddWithValue("@parent", id.ToString());

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                cmd.ExecuteNonQuery();
            }
        }

        private void UpdateBasePolicyNotifications(webmoncommon.BasePolicyData policy, sqlite.SQLiteConnection connection, sqlite.SQLiteTransaction transaction)
        {
            // Unlike the users, the emails are replaced for the default policy too.
            this.RemoveBasePolicyNotifications(policy.ID, connection, transaction);
            // PolicyViolationNotification and its AdminNotificationEmails are dereferenced without
            // checks, so both must be non-null. An empty list leaves the policy with no email
            // rows.
            foreach (string email in policy.PolicyViolationNotification.AdminNotificationEmails)
            {
                string sqliteCmdInsertString = string.Format("INSERT INTO {0} (parent_id, email_address) VALUES (@parent, @email)", this.basePolicyNotificationsTableName);
                using (sqlite.SQLiteCommand cmd = new sqlite.SQLiteCommand(sqliteCmdInsertString, connection, transaction))
                {
                    cmd.CommandText = sqliteCmdInsertString;
                    cmd.Parameters.AddWithValue("@parent", policy.ID.ToString());
                    cmd.Parameters.AddWithValue("@email", email);

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private void RemoveBasePolicyNotifications(system.Guid id, sqlite.SQLiteConnection connection, sqlite.SQLiteTransaction transaction)
        {
            // Deletes every email row linked to the ID, matching parent_id in any letter case.
            string sqliteCmdDeleteString = string.Format("DELETE FROM {0} WHERE lower(parent_id) = lower(@parent)", this.basePolicyNotificationsTableName);
            using (sqlite.SQLiteCommand cmd = new sqlite.SQLiteCommand(sqliteCmdDeleteString, connection, transaction))
            {
                cmd.Parameters.AddWithValue("@parent", id.ToString());

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Updates the common policy data - call the function from the derived class then add specific info
        /// </summary>
        /// <param name="policy"></param>
        /// <param name="connection"></param>
        /// <param name="transaction"></param>
        protected virtual void UpdateBasePolicyDataHelper(webmoncommon.BasePolicyData policy, sqlite.SQLiteConnection connection, sqlite.SQLiteTransaction transaction)
        {
            // An ID equal to Guid.Empty marks the policy as new, which gets a fresh ID and an
            // INSERT. Any other ID updates the existing row.
            bool isNew = policy.ID == system.Guid.Empty;
            int order = 0;
            string sqliteCmd = string.Empty;

            if (isNew)
            {
                // The new ID is written onto the caller's object, so the caller and the later user
                // and email inserts all see it.
                policy.ID = system.Guid.NewGuid();
                // A new policy goes after the current highest order: a table whose highest order
                // is 4 gives it 5. If the scalar's text is not an integer, TryParse leaves order
                // at 0 and the policy gets 1. Because GetPolicies sorts descending, the new policy
                // is listed first.
                object maxOrderValue = ConfigurationDbHelper.ExecuteScalar(string.Format("SELECT Max([order]) FROM {0}", this.basePolicyTableName));
                int.TryParse(maxOrderValue.ToString(), out order);
                order++;

                sqliteCmd = string.Format(
                        @"INSERT INTO {0}
                            (id, name, description, enabled, [order], notify_users, notify_admins, admin_notification_message, user_notification_message)
                        VALUES
                            (@id, @name, @description, @enabled, @order, @notifyUsers, @notifyAdmins, @adminNotificationMessage, @userNotificationMessage)", 
                            this.basePolicyTableName);
            }
            else
            {
                // The update leaves the order column alone, so editing a policy keeps its place;
                // order changes only through ReorderPolicies. Setting id = @id rewrites the stored
                // ID as the lower-case text of Guid.ToString().
                sqliteCmd = string.Format(
                        @"UPDATE {0}
                        SET 
                            id = @id, name = @name, description = @description, enabled = @enabled, 
                            notify_users = @notifyUsers, notify_admins = @notifyAdmins, 
                            admin_notification_message = @adminNotificationMessage, user_notification_message = @userNotificationMessage
                        WHERE
                            lower(id) = lower(@id)", this.basePolicyTableName);
            }

            using (sqlite.SQLiteCommand cmd = new sqlite.SQLiteCommand(sqliteCmd, connection, transaction))
            {
                cmd.Parameters.AddWithValue("@id", policy.ID.ToString());
                cmd.Parameters.AddWithValue("@name", policy.Name);
                cmd.Parameters.AddWithValue("@description", policy.Description);
                // Booleans are stored as "True"/"False" text, which the readers compare with
                // "true" ignoring case.
                cmd.Parameters.AddWithValue("@enabled", policy.IsActive.ToString());

                var notificationData = policy.PolicyViolationNotification;
                cmd.Parameters.AddWithValue("@notifyUsers", notificationData.NotifyUsers.ToString());
                cmd.Parameters.AddWithValue("@notifyAdmins", notificationData.NotifyAdministrators.ToString());
                cmd.Parameters.AddWithValue("@adminNotificationMessage", notificationData.AdminMessage);
                cmd.Parameters.AddWithValue("@userNotificationMessage", notificationData.UserMessage);
                // @order is bound only for the INSERT, because the UPDATE text has no order
                // placeholder.
                if (isNew)
                {
                    cmd.Parameters.AddWithValue("@order", order);
                }

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                // For an existing ID that has no row, the UPDATE matches nothing and no row is
                // created.
                cmd.ExecuteNonQuery();
            }
        }

        private void RemoveBasePolicyDataHelper(system.Guid id, sqlite.SQLiteConnection connection, sqlite.SQLiteTransaction transaction)
        {
            // Compares lower(id) with the lower-case text of Guid.ToString(), the same match the
            // select in GetBasePolicyData uses.
            string sqliteCmd = string.Format("delete from {0} where lower(id)=@id", this.basePolicyTableName);

            using (sqlite.SQLiteCommand cmd = new sqlite.SQLiteCommand(sqliteCmd, connection, transaction))
            {
                cmd.Parameters.AddWithValue("@id", id.ToString());

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                cmd.ExecuteNonQuery();
            }
        }
        #endregion
    }
}
