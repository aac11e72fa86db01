/*
 * Reads, updates and deletes download control policies in the SQLite configuration database, on
 * top of PoliciesBase, which uses the table names set here. A policy spans a base row with users
 * and notifications, a list of file-type rules and a list of custom content-type rules. Reads
 * group joined rows into one object per policy. Updates and removals open one connection and run
 * every step inside a single serializable transaction, so child-row changes and base-row changes
 * commit or roll back together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;

using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
    #region Download Control Policies

    /// <summary>
    /// Adds the file-type and content-type rule tables to the shared base policy handling.
    /// </summary>
    internal class DownloadControlPolicies : PoliciesBase
    {
        /// <summary>
        /// Fills the inherited fields with this policy kind's default ID and table names;
        /// GetPolicies reads defaultPolicyGuid and UpdateBasePolicyDataHelper builds its SQL from
        /// basePolicyTableName.
        /// </summary>
        public DownloadControlPolicies()
        {
            defaultPolicyGuid = Constants.DownloadControlDefaultPolicyID;
            basePolicyTableName = "tb_DownloadControlPolicies";
            basePolicyUsersTableName = "tb_DownloadControlPoliciesUsers";
            basePolicyNotificationsTableName = "tb_DownloadControlPoliciesNotifications";
        }
        
        public override IEnumerable<PolicySettingsInformation> GetPolicies()
        {
            // The inner join returns a policy only if it has at least one user row, and yields one
            // row per user. Rows with an order of 10000 or more, or a NULL order, fail the filter
            // and are left out.
            string sql = @"SELECT im.id, im.name, im.enabled, im.[order], u.name as userName, u.item_type as userType 
                           FROM tb_DownloadControlPolicies as im 
                             INNER JOIN tb_DownloadControlPoliciesUsers as u ON lower(u.parent_id) = lower(im.id)
                           WHERE im.[order] < 10000
                           ORDER BY im.[order] DESC";

            try
            {
                using (var connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString))
                using (var command = new SQLiteCommand(sql, connection))
                {
                    List<PolicySettingsInformation> policyList = new List<PolicySettingsInformation>();
                    // Starts as a placeholder with an empty ID, so the first id change does not
                    // add it to the list (see the check below).
                    PolicySettingsInformation policy = new PolicySettingsInformation();
                    List<UserEntity> userList = new List<UserEntity>();
                    policy.Users = userList;

                    string prevPolicyID = "";

                    connection.Open();

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string id = reader["id"].ToString();

                            // A new id begins a new policy; any other row adds one more user to
                            // the current one. For rows A, A, B: row 1 creates A with one user,
                            // row 2 adds a second user to A, row 3 stores A and creates B, and B
                            // is stored after the loop.
                            if (id != prevPolicyID)
                            {
                                prevPolicyID = id;

                                if (policy.ID != Guid.Empty)
                                    policyList.Add(policy);

                                policy = new PolicySettingsInformation();
                                userList = new List<UserEntity>();
                                policy.Users = userList;

                                policy.ID = Guid.Parse(id);
                                policy.Name = reader["name"].ToString();
                                // The enabled column holds text. It is compared case-insensitively
                                // with true.ToString(), which gives "True", the same form
                                // UpdateBasePolicyDataHelper writes.
                                policy.IsActive = String.Compare(reader["enabled"].ToString(), true.ToString(), true) == 0;
                                // A policy is the default when its id text matches the configured
                                // default GUID, ignoring case.
                                policy.IsDefault = String.Compare(id, defaultPolicyGuid.ToString(), true) == 0;
    
                                // A DBNull order maps to 0 instead of failing Int32.Parse.
                                policy.Order = reader["order"] is DBNull ? 0 : Int32.Parse(reader["order"].ToString());

                                // The first row of a policy reads the user columns directly, with
                                // no DBNull check.
                                UserEntity userEntity = new UserEntity 
                                {
                                    Value = reader["userName"].ToString(),
                                    EntityType = reader["userType"].ToString().ToUserEntityType()
                                };

                                userList.Add(userEntity);
                            }
                            else
                            {
                                // Later rows of the same policy turn a DBNull user name into ""
                                // and a DBNull type into 0.
                                UserEntity userEntity = new UserEntity 
                                {
                                    Value = reader["userName"] is DBNull ? "" : reader["userName"].ToString(),
                                    EntityType = reader["userType"] is DBNull ? 0 : reader["userType"].ToString().ToUserEntityType()
                                };

                                userList.Add(userEntity);
                            }
                        }

                        if (policy.ID != Guid.Empty)
                            policyList.Add(policy);
                    }

                    return policyList;
                }

            }
            catch (SQLiteException e)
            {
                // Only SQLiteException is logged here; it is rethrown so callers still see the
                // failure.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to retrieve Download Control Policies list. {0}", e);
                throw;
            }

        }

    
        /// <summary>
        /// Builds the full data for one policy: base fields through the inherited
        /// GetBasePolicyData, then the file-type rules and the custom content-type rules.
        /// </summary>
        public DownloadPolicyData GetDownloadControlPolicy(Guid id)
        {
            DownloadPolicyData policyData = new DownloadPolicyData();

            try
            {
                GetBasePolicyData(policyData, id);

                // The stored parent_id is lowercased and compared with id.ToString(), which
                // formats a Guid in lowercase hex, so rows saved in either case match. The join to
                // tb_FileTypes drops any rule whose file type is missing there.
                string sql = @"SELECT ft.name, d.filetype_id, d.action, ft.description, ft.contenttype
                                FROM tb_DownloadControlPoliciesFileTypes AS d INNER JOIN tb_FileTypes AS ft ON ft.filetype_id = d.filetype_id
                                WHERE lower(d.parent_id) = @parent_id";

                policyData.EntityPolicyList = ConfigurationDbHelper.ReadData<DownloadPolicyEntity>(dataReader =>
                {
                    return new DownloadPolicyEntity
                    {
                        PolicyAction = Convert.ToInt32(dataReader["action"]).ToDownloadControlPolicyAction(),
                        FileType = new FileType
                        {
                            ID = dataReader.GetInt32("filetype_id"),
                            Description = dataReader["description"].ToString(),
                            Name = dataReader["name"].ToString(),
                            ContentType = dataReader["contenttype"].ToString()
                        }
                    };
                }, sql,
                 new SQLiteParameter { ParameterName = "parent_id", Value = id.ToString() });

                // Custom rules carry their own content type and description and need no join.
                policyData.CustomEntityPolicyList = ConfigurationDbHelper.ReadData<CustomDownloadPolicyEntity>(dataReader =>
                {
                    return new CustomDownloadPolicyEntity
                    {
                        PolicyAction = Convert.ToInt32(dataReader["action"]).ToDownloadControlPolicyAction(),
                        Description = dataReader["description"].ToString(),
                        ContentType = dataReader["contenttype"].ToString()
                    };
                }, "select contenttype, description, action from tb_DownloadControlPoliciesContentTypes where lower(parent_id)=@parent_id",
                 new SQLiteParameter { ParameterName = "parent_id", Value = id.ToString() });

                return policyData;

            }
            catch (SQLiteException e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to retrieve PolicyData for Download Control Policy with ID {0}. {1}", id, e);
                throw;
            }

        }


        /// <summary>
        /// Replaces a policy's stored data in one serializable transaction. It returns true on
        /// success; a SQLiteException is logged, rolled back and rethrown instead of returning
        /// false.
        /// </summary>
        public bool UpdateDownloadControlPolicy(DownloadPolicyData policy)
        {
            SQLiteConnection connection = null;
            SQLiteTransaction transaction = null;

            try
            {
                connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                connection.Open();

                transaction = connection.BeginTransaction(IsolationLevel.Serializable);

                // Both child updates below key their rows on policy.ID. All three steps share one
                // transaction, so a failure in any of them undoes the others.
                UpdateBasePolicyData(policy, connection, transaction);
                UpdatePolicyFileTypes(policy, connection, transaction);
                UpdatePolicyCustomFileTypes(policy, connection, transaction);

                transaction.Commit();

            }
            catch (SQLiteException e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update Download Control Policy with ID {0}. {1}", policy.ID, e);

                // The transaction is null when opening the connection or beginning the transaction
                // failed, so there is nothing to roll back.
                if (transaction != null)
                    transaction.Rollback();

                throw;
            }
            finally
            {
                // Runs on both paths, so the connection is closed whether the commit succeeds or
                // an exception is rethrown.
                if (connection != null)
                    connection.Close();
            }

            return true;
        }

        /// <summary>
        /// Replaces the rules instead of merging them: every existing file-type row for the policy
        /// is deleted, then one row is inserted per list entry. An empty list leaves the policy
        /// with no file-type rules.
        /// </summary>
        private void UpdatePolicyFileTypes(DownloadPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            RemovePolicyFileTypes(policy.ID, connection, transaction);

            foreach (var item in policy.EntityPolicyList)
            {
                string sql = @"insert into tb_DownloadControlPoliciesFileTypes (parent_id, filetype_id, action) values (@parent, @fileType, @action)";

                using (var command = new SQLiteCommand(sql, connection, transaction))
                {
                    command.CommandText = sql;
                    command.Parameters.AddWithValue("@parent", policy.ID.ToString());
                    command.Parameters.AddWithValue("@fileType", item.FileType.ID);
                    command.Parameters.AddWithValue("@action", item.PolicyAction.ToDownloadControlPolicyAction());

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Uses the same delete-then-insert replacement for the custom content-type rules.
        /// </summary>
        private void UpdatePolicyCustomFileTypes(DownloadPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            RemovePolicyCustomFileTypes(policy.ID, connection, transaction);

            foreach (var item in policy.CustomEntityPolicyList)
            {
                string sql = @"insert into tb_DownloadControlPoliciesContentTypes (parent_id, contenttype, description, action) 
                    values (@parent_id, @contenttype, @description, @action)";

                using (var command = new SQLiteCommand(sql, connection, transaction))
                {
                    command.CommandText = sql;
                    command.Parameters.AddWithValue("@parent_id", policy.ID.ToString());
                    command.Parameters.AddWithValue("@contenttype", item.ContentType);
                    command.Parameters.AddWithValue("@description", item.Description);
                    command.Parameters.AddWithValue("@action", item.PolicyAction.ToDownloadControlPolicyAction());

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Writes the policy's own row. An empty ID means a new policy: it gets a fresh GUID and is
        /// placed after the others. Any other ID updates the row in place.
        /// </summary>
        protected override void UpdateBasePolicyDataHelper(BasePolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        { 

            bool isNewItem = policy.ID == Guid.Empty;
            int maxOrder = 0;

            string sql = "";

            if (isNewItem)
            {
                // policy.ID is set on the passed object, so the caller sees the new ID after the
                // call.
                policy.ID = Guid.NewGuid();

                // The new order is one more than the largest order below 10000, which keeps rows
                // at 10000 and above out of the count. For orders 3, 7 and 12000, the max is 7 and
                // the new policy gets 8. When Max yields no number, TryParse leaves 0 and the new
                // order is 1.
                object o = ConfigurationDbHelper.ExecuteScalar(String.Format("SELECT Max([order]) FROM {0} WHERE [order] < 10000", basePolicyTableName)); 
                Int32.TryParse(o.ToString(), out maxOrder);
                maxOrder++;

                sql = String.Format(
                    @"INSERT INTO {0}
                            (id, name, description, enabled, [order], notify_users, notify_admins, admin_notification_message, user_notification_message)
                        VALUES
                            (@id, @name, @description, @enabled, @order, @notifyUsers, @notifyAdmins, @adminNotificationMessage, @userNotificationMessage)", basePolicyTableName);
            }
            else
            {
                // The update leaves the order column unchanged, so an edited policy keeps its
                // position. The id match ignores case.
                sql = String.Format(
                  @"UPDATE {0}
                        SET 
                            id = @id, name = @name, description = @description, enabled = @enabled, 
                            notify_users = @notifyUsers, notify_admins = @notifyAdmins, 
                            admin_notification_message = @adminNotificationMessage, user_notification_message = @userNotificationMessage
                        WHERE
                            lower(id) = lower(@id)", basePolicyTableName);
            }


            using (var command = new SQLiteCommand(sql, connection, transaction))
            {
                command.Parameters.AddWithValue("@id", policy.ID.ToString());
                command.Parameters.AddWithValue("@name", policy.Name);
                command.Parameters.AddWithValue("@description", policy.Description);
                // Booleans are stored as the text "True" or "False"; GetPolicies reads enabled
                // back the same way.
                command.Parameters.AddWithValue("@enabled", policy.IsActive.ToString());
                command.Parameters.AddWithValue("@notifyUsers", policy.PolicyViolationNotification.NotifyUsers.ToString());
                command.Parameters.AddWithValue("@notifyAdmins", policy.PolicyViolationNotification.NotifyAdministrators.ToString());
                command.Parameters.AddWithValue("@adminNotificationMessage", policy.PolicyViolationNotification.AdminMessage);
                command.Parameters.AddWithValue("@userNotificationMessage", policy.PolicyViolationNotification.UserMessage);

                // Only the INSERT statement uses @order, so the parameter is added only for new
                // items.
                if (isNewItem)
                    command.Parameters.AddWithValue("@order", maxOrder);

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes every file-type rule of a policy, matching parent_id without regard to case,
        /// inside the caller's transaction.
        /// </summary>
        private static void RemovePolicyFileTypes(Guid id, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            string sql = "delete from tb_DownloadControlPoliciesFileTypes where lower(parent_id) = lower(@parent)";

            using (var command = new SQLiteCommand(sql, connection, transaction))
            {
                command.Parameters.AddWithValue("@parent", id.ToString());

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes every custom content-type rule of a policy, matching parent_id without regard to
        /// case, inside the caller's transaction.
        /// </summary>
        private static void RemovePolicyCustomFileTypes(Guid id, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            string sql = "delete from tb_DownloadControlPoliciesContentTypes where lower(parent_id) = lower(@parent)";

            using (var command = new SQLiteCommand(sql, connection, transaction))
            {
                command.Parameters.AddWithValue("@parent", id.ToString());

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes a policy and its rules in one serializable transaction. It returns true on
        /// success and rethrows a SQLiteException after logging it and rolling back.
        /// </summary>
        public bool RemovePolicy(Guid id)
        {
            SQLiteConnection connection = null;
            SQLiteTransaction transaction = null;

            try
            {
                connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                connection.Open();

                transaction = connection.BeginTransaction(IsolationLevel.Serializable);

                // The child rules are deleted in the same transaction as the base data, so a
                // failure leaves the policy and all its rules in place.
                RemovePolicyFileTypes(id, connection, transaction);
                RemovePolicyCustomFileTypes(id, connection, transaction);
                
                RemoveBasePolicyData(id, connection, transaction);

                transaction.Commit();

            }
            catch (SQLiteException e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to remove Download Control Policy with ID {0}. {1}", id, e);

                if (transaction != null)
                    transaction.Rollback();

                throw;
            }
            finally
            {
                if (connection != null)
                    connection.Close();
            }

            return true;
        }

    }

    #endregion
}
