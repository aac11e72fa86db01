/*
 * Reads and writes instant-messenger control policies stored in SQLite, using the download-control
 * tables set by the constructor. GetPolicies folds a joined policy-and-user result into one record
 * per policy. GetIMControlPolicy combines inherited base data with the policy's file-type actions.
 * UpdateIMPolicy and RemovePolicy each open their own connection and run every write inside one
 * serializable transaction, which they roll back before rethrowing when SQLite fails. File-type
 * rows are never edited in place: they are deleted for the policy and inserted again, one for each
 * file type listed in tb_FileTypes.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;
using System.Diagnostics;


namespace BeldaTia.ConfigManager
{
    class IMPolicies : PoliciesBase
    {
        /// <summary>
        /// Points the inherited fields at the download-control tables and the IM default policy id,
        /// so the shared base-policy helpers and the default check in GetPolicies work on this
        /// policy family.
        /// </summary>
        public IMPolicies()
        {
            defaultPolicyGuid = Constants.IMDefaultPolicyID;
            basePolicyTableName = "tb_DownloadControlPolicies";
            basePolicyUsersTableName = "tb_DownloadControlPoliciesUsers";
            basePolicyNotificationsTableName = "tb_DownloadControlPoliciesNotifications";
        }

        public override IEnumerable<PolicySettingsInformation> GetPolicies()
        {
            // The inner join keeps only policies that have at least one user row. Only policies
            // whose order is 10000 or more are listed, highest order first.
            string sqlGetPolicyList = @"SELECT im.id, im.name, im.enabled, im.[order], u.name as userName, u.item_type as userType 
                FROM tb_DownloadControlPolicies as im 
                    INNER JOIN tb_DownloadControlPoliciesUsers as u ON lower(u.parent_id) = lower(im.id)
                WHERE im.[order] >= 10000
                ORDER BY im.[order] DESC";

            try
            {
                using (var connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString))
                using (var sqlCommand = new SQLiteCommand(sqlGetPolicyList, connection))
                {
                    var records = new List<PolicySettingsInformation>();
                    // The starting record has an empty ID, so it is never added to the result; it
                    // only gives the loop a current record before the first row arrives.
                    var currentRecord = new PolicySettingsInformation();
                    var newUsers = new List<UserEntity>();
                    currentRecord.Users = newUsers;
                    // An empty string never equals the text of a real id, so the first row always
                    // opens a new record.
                    string lastGUID = "";
                    connection.Open();
                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var guid = reader["id"].ToString();
                            // Rows are folded by runs of equal id: a new id closes the previous
                            // record and starts another, and later rows with the same id only add
                            // a user. For rows A/u1, A/u2, B/u3 the result is two records: A with
                            // users u1 and u2, and B with u3. The grouping relies on the rows of
                            // one policy arriving next to each other.
                            if (guid != lastGUID)
                            {
                                lastGUID = guid;
                                if (currentRecord.ID != Guid.Empty)
                                {
                                    records.Add(currentRecord);
                                }
                                currentRecord = new PolicySettingsInformation();
                                newUsers = new List<UserEntity>();
                                currentRecord.Users = newUsers;

                                currentRecord.ID = Guid.Parse(guid);
                                currentRecord.Name = reader["name"].ToString();
                                // The enabled column is compared as text with "True", ignoring
                                // case, so "true" and "TRUE" count as active. Any other text
                                // counts as inactive, and so does a null value, which turns into
                                // an empty string.
                                currentRecord.IsActive = string.Compare(reader["enabled"].ToString(), true.ToString(), true) == 0;
                                // A policy is marked default when its id text matches the default
                                // id, ignoring case.
                                currentRecord.IsDefault = string.Compare(guid, defaultPolicyGuid.ToString(), true) == 0;
                                // A null order becomes 0; any other value must parse as an Int32,
                                // or Parse throws.
                                currentRecord.Order = reader["order"] is System.DBNull ? 0 : Int32.Parse(reader["order"].ToString());

                                var user = new UserEntity { Value = reader["userName"].ToString(), EntityType = reader["userType"].ToString().ToUserEntityType() };
                                newUsers.Add(user);
                            }
                            else
                            {
                                // For follow-up rows of the same policy, a null user name becomes
                                // an empty string and a null user type falls back to
                                // UserEntityType.User.
                                var user = new UserEntity { Value = reader["userName"] is System.DBNull ? "" : reader["userName"].ToString(), EntityType = reader["userType"] is System.DBNull ? UserEntityType.User : reader["userType"].ToString().ToUserEntityType() };
                                newUsers.Add(user);
                            }
                        }
                        // Add the last policy;
                        if (currentRecord.ID != Guid.Empty)
                        {
                            records.Add(currentRecord);
                        }
                    }
                    return records;
                }
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to retrieve Instant Messenger Policies list. {0}", ex);
                // The failure is logged as a warning and rethrown unchanged, so callers still
                // receive the SQLiteException.
                throw;
            }
        }

        /// <summary>
        /// Fills the base policy fields through the inherited GetBasePolicyData, then loads this
        /// policy's file-type actions with the same id. A SQLiteException from either step is
        /// logged and rethrown.
        /// </summary>
        public IMControlPolicyData GetIMControlPolicy(Guid id)
        {
            var result = new IMControlPolicyData();

            try
            {
                this.GetBasePolicyData(result, id);

                // The join with tb_FileTypes drops action rows whose file type no longer exists.
                // Applying lower() on both sides makes the id match case-insensitive.
                string sqlGetIMControlPolicy = @"SELECT ft.name, d.filetype_id, d.action
                    FROM tb_DownloadControlPoliciesFileTypes AS d INNER JOIN tb_FileTypes AS ft ON ft.filetype_id = d.filetype_id
                    WHERE lower(d.parent_id) = lower(@parent)";
                result.EntityPolicyList = ConfigurationDbHelper.ReadData(dataReader => new IMControlPolicyEntity
                {
                    Id = int.Parse(dataReader["filetype_id"].ToString()),
                    Name = dataReader["name"].ToString(),
                    PolicyAction = dataReader["action"].ToString().ToPolicyAction()
                },
                sqlGetIMControlPolicy,
                new SQLiteParameter("@parent", id.ToString()));
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to retrieve PolicyData for IM Control Policy with ID {0}. {1}", id, ex);
                throw;
            }

            return result;
        }

        /// <summary>
        /// Base data and file types are written in one serializable transaction, so a
        /// SQLiteException undoes both. The connection is closed in finally on every path. The
        /// method returns true on success and otherwise throws; it never returns false.
        /// </summary>
        public bool UpdateIMPolicy(IMControlPolicyData policy)
        {
            SQLiteConnection connection = null;
            SQLiteTransaction transaction = null;
            try
            {
                connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                connection.Open();
                transaction = connection.BeginTransaction(System.Data.IsolationLevel.Serializable);

                this.UpdateBasePolicyData(policy, connection, transaction);
                this.UpdatePolicyFileTypes(policy, connection, transaction);
                // Nothing is stored until this commit, so an exception before it leaves the
                // earlier statements uncommitted.
                transaction.Commit();
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update IM Control Policy with ID {0}. {1}", policy.ID, ex);
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                throw;
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Deletes the file-type rows before the base policy data, inside one transaction. Logging,
        /// rollback and rethrow work the same way as in UpdateIMPolicy.
        /// </summary>
        public bool RemovePolicy(Guid id)
        {
            SQLiteConnection connection = null;
            SQLiteTransaction transaction = null;
            try
            {
                connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                connection.Open();
                transaction = connection.BeginTransaction(System.Data.IsolationLevel.Serializable);

                RemovePolicyFileTypes(id, connection, transaction);
                RemoveBasePolicyData(id, connection, transaction);
                transaction.Commit();
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to remove Instant Messenger Policy with ID {0}. {1}", id, ex);
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                throw;
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }

            return true;
        }

        private void UpdatePolicyFileTypes(IMControlPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // All existing rows for the policy are deleted first, so afterwards the table holds
            // exactly the merged list for this policy.
            RemovePolicyFileTypes(policy.ID, connection, transaction);

            // One row is inserted for each known file type, not for each entry in the policy.
            IList<IMControlPolicyEntity> extendedEntityPolicyList = this.MergeWithDefaultFileTypes(policy.EntityPolicyList);
            foreach (IMControlPolicyEntity policyEntry in extendedEntityPolicyList)
            {
                string sqlUpdateFileType = "INSERT INTO tb_DownloadControlPoliciesFileTypes (parent_id, filetype_id, action) VALUES (@parent, @fileType, @action)";
                using (var sqlCommand = new SQLiteCommand(sqlUpdateFileType, connection, transaction))
                {
                    sqlCommand.CommandText = sqlUpdateFileType;
                    sqlCommand.Parameters.AddWithValue("@parent", policy.ID.ToString());
                    sqlCommand.Parameters.AddWithValue("@fileType", policyEntry.Id);
                    sqlCommand.Parameters.AddWithValue("@action", policyEntry.PolicyAction.PolicyActionToString());

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", sqlCommand);
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Builds one entry for each row of tb_FileTypes, with action 0 and an empty name, then
        /// copies the action of each policy entry that has a matching id. Example: known types 1, 2
        /// and 3, and policy entries 2 (action X) and 7, give 1→0, 2→X and 3→0. Entry 7 is dropped
        /// because no known type matches it.
        /// </summary>
        private IList<IMControlPolicyEntity> MergeWithDefaultFileTypes(IEnumerable<IMControlPolicyEntity> policyFileTypes)
        {
            string sqlGetFileTypeList = "SELECT filetype_id FROM tb_FileTypes";

            // get a list of known extended types and fill remaining empty types
            IList<IMControlPolicyEntity> extendedEntityPolicyList = ConfigurationDbHelper.ReadData(reader => new IMControlPolicyEntity
            {
                Id = reader.GetInt32("filetype_id"),
                Name = "",
                PolicyAction = 0
            },
                sqlGetFileTypeList);

            // update file type entries with extended file type data
            foreach (var policyItem in policyFileTypes)
            {
                // This is a linear search for each policy entry; if two entries share an id, the
                // later one's action wins.
                var filteredItem = extendedEntityPolicyList.FirstOrDefault(p => p.Id == policyItem.Id);
                if (filteredItem != null)
                {
                    filteredItem.PolicyAction = policyItem.PolicyAction;
                }
            }

            return extendedEntityPolicyList;
        }

        private static void RemovePolicyFileTypes(Guid id, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // Deletes every file-type row whose parent_id matches the id, ignoring case. It runs
            // on the caller's connection and transaction, so it commits or rolls back with them.
            string sqlDeletePolicyFileTypes = @"DELETE FROM tb_DownloadControlPoliciesFileTypes WHERE lower(parent_id) = lower(@parent)";
            using (var sqlCommand = new SQLiteCommand(sqlDeletePolicyFileTypes, connection, transaction))
            {
                sqlCommand.Parameters.AddWithValue("@parent", id.ToString());
                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", sqlCommand);
                sqlCommand.ExecuteNonQuery();
            }
        }
    }
}
