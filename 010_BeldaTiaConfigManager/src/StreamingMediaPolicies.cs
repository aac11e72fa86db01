/*
 * Reads, replaces and deletes streaming media policies in a SQLite configuration database. Each
 * policy combines the shared base policy data from the base class with a schedule, a list of
 * media-type actions, and included and excluded website lists. Reads go through
 * ConfigurationDbHelper one query at a time. Update and removal open their own connection and one
 * serializable transaction, run every step on it, and commit once, rolling back if a SQLite error
 * occurs. Action and website updates delete the policy's existing rows and then insert the new
 * ones, so each list is replaced as a whole.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Contains configuration data handling implementation
    /// for the streaming media policies
    /// </summary>
    internal class StreamingMediaPolicies : PoliciesBase
    {
        /// <summary>
        /// Construct an instance of the streaming media policies class
        /// Initialize the default policy GUID
        /// </summary>
        public StreamingMediaPolicies()
        {
            // These inherited fields are only assigned here. This class's own SQL names its tables
            // literally, so renaming a table means changing both these values and the query
            // strings below.
            defaultPolicyGuid = Constants.StreamingMediaDefaultPolicyID;
            basePolicyTableName = "tb_StreamingMediaPolicies";
            basePolicyUsersTableName = "tb_StreamingMediaPoliciesUsers";
            basePolicyNotificationsTableName = "tb_StreamingMediaPoliciesNotifications";
        }

        /// <summary>
        /// Get the data for a given policy
        /// </summary>
        /// <param name="id">The GUID of the policy to retrieve</param>
        public StreamingMediaPolicyData GetStreamingMediaPolicy(Guid id)
        {
            StreamingMediaPolicyData policy = new StreamingMediaPolicyData();
            try
            {
                // The base data is filled into the same object first; the steps below then add the
                // streaming-specific parts to it.
                GetBasePolicyData(policy, id);

                // The inner join to tb_FileTypes supplies each action's display name, so an action
                // row whose mediatype_id has no matching filetype_id is left out of the result.
                // Both sides are lowercased, so stored IDs match whatever the letter case of their
                // GUID text.
                String action_query = "SELECT name, mediatype_id, action, stream_classification\r\n                                    FROM tb_StreamingMediaPoliciesActions INNER JOIN tb_FileTypes ON mediatype_id = filetype_id\r\n                                    WHERE lower(parent_id) = lower(@id)";

                policy.Schedule = ConfigurationDbHelper.ExecuteScalar("SELECT rule_schedule FROM tb_StreamingMediaPolicies WHERE lower(id) = lower(@id)",
                    new SQLiteParameter[] { new SQLiteParameter("@id", id.ToString()) }).ToString();

                // Each joined row becomes one entity. The mediatype_id is read as text and parsed,
                // and the action and classification strings are turned into enum values by the
                // reverse of the conversions used when writing in UpdatePolicyActions.
                policy.EntityPolicyList = ConfigurationDbHelper.ReadData<StreamingMediaPolicyEntity>(
                    dataReader => new StreamingMediaPolicyEntity()
                    {
                        Id = Int32.Parse(dataReader["mediatype_id"].ToString()),
                        Name = dataReader["name"].ToString(),
                        PolicyAction = ConversionMethods.ToPolicyAction(dataReader["action"].ToString()),
                        Type = ConversionMethods.ToMediaType(dataReader["stream_classification"].ToString())
                    }, action_query,
                    new SQLiteParameter[] { new SQLiteParameter("@id", id.ToString()) });

                // Each matching row contributes its url string, in the order SQLite returns the
                // rows.
                policy.IncludedWebsites = ConfigurationDbHelper.ReadData(
                    dataReader => dataReader["url"].ToString(),
                    "SELECT url FROM tb_StreamingMediaPoliciesIncluded WHERE lower(ruleID) = lower(@id)",
                    new SQLiteParameter[] { new SQLiteParameter("@id", id.ToString()) });

                // Excluded sites are read the same way as included sites, from their own table.
                policy.ExcludedWebsites = ConfigurationDbHelper.ReadData(
                    dataReader => dataReader["url"].ToString(),
                    "SELECT url FROM tb_StreamingMediaPoliciesExcluded WHERE lower(ruleID) = lower(@id)",
                    new SQLiteParameter[] { new SQLiteParameter("@id", id.ToString()) });

            }
            catch (SQLiteException e)
            {
                // Only SQLite errors are logged here. The bare throw rethrows the same exception
                // with its stack trace, so callers still see the failure. Other exception types
                // pass through without this log entry.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to retrieve PolicyData for Streaming Media Policy with ID {0}. {1}", id, e);
                throw;
            }

            return policy;
        }

        /// <summary>
        /// Update configuration database with new values from 
        /// specified instance of a streaming media policy
        /// </summary>
        /// <param name="policy">The updated policy</param>
        /// <returns>Whether the operation succeeded</returns>
        public bool UpdateStreamingMediaPolicy(StreamingMediaPolicyData policy)
        {
            SQLiteConnection connection = null;
            SQLiteTransaction transaction = null;
            try
            {
                // A dedicated connection is opened here instead of using the helper, so that every
                // step below can share the same transaction.
                connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                connection.Open();
                // Serializable isolation keeps the delete-then-insert sequences below from
                // interleaving with other writers on this database.
                transaction = connection.BeginTransaction(IsolationLevel.Serializable);

                // The base data is written first and the child lists after it. Because all the
                // steps share the transaction, a failure while writing excluded sites also undoes
                // the base and schedule updates.
                UpdateBasePolicyData(policy, connection, transaction);
                UpdatePolicySchedule(policy, connection, transaction);
                UpdatePolicyActions(policy, connection, transaction);
                UpdatePolicyIncludedSites(policy, connection, transaction);
                UpdatePolicyExcludedSites(policy, connection, transaction);

                // Commit is reached only after every step has succeeded.
                transaction.Commit();
            }
            catch (SQLiteException e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update Streaming Media Policy with ID {0}. {1}", policy.ID, e);

                // The transaction is still null if opening the connection or beginning the
                // transaction threw, so there is nothing to roll back in that case.
                if (transaction != null)
                    transaction.Rollback();

                // Rethrowing means that a failure surfaces as an exception, not as a false return
                // value.
                throw;
            }
            finally
            {
                // The connection is closed whether the work committed or failed. It is null only
                // when the constructor itself threw.
                if (connection != null)
                    connection.Close();
            }

            // Success is the only way to reach this line, so the method returns true or throws.
            return true;
        }

        /// <summary>
        /// Remove a policy and all its' dependencies
        /// </summary>
        /// <param name="id">The policy to remove</param>
        /// <returns>Whether the operation succeeded</returns>
        public bool RemovePolicy(Guid id)
        {
            SQLiteConnection connection = null;
            SQLiteTransaction transaction = null;
            try
            {
                connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                connection.Open();
                transaction = connection.BeginTransaction(IsolationLevel.Serializable);

                // The child rows are deleted before the base row, and all of these steps run in
                // one transaction, so the policy is either fully removed or left intact.
                RemovePolicyActions(id, connection, transaction);
                RemovePolicyIncludedSites(id, connection, transaction);
                RemovePolicyExcludedSites(id, connection, transaction);
                RemoveBasePolicyData(id, connection, transaction);
                
                transaction.Commit();
            }
            catch (SQLiteException e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to remove Streaming Media Policy with ID {0}. {1}", id, e);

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

        /// <summary>
        /// Update the policy schedule
        /// </summary>
        /// <param name="policy">The policy to update</param>
        /// <param name="connection">Database connection</param>
        /// <param name="transaction">Current transaction</param>
        void UpdatePolicySchedule(StreamingMediaPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // The schedule lives in the policy's own table row. If no row matches the ID, the
            // UPDATE changes nothing and raises no error.
            string command_string = "UPDATE tb_StreamingMediaPolicies SET rule_schedule = @schedule WHERE lower(id) = lower(@id)";

            using (SQLiteCommand sql = new SQLiteCommand(command_string, connection, transaction))
            {
                sql.Parameters.AddWithValue("@id", policy.ID.ToString());
                sql.Parameters.AddWithValue("@schedule", policy.Schedule);

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", sql);
                // The command is logged just before it runs, as every write in this class does.
                sql.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// Update the policy actions
        /// </summary>
        /// <param name="policy">The policy to update</param>
        /// <param name="connection">Database connection</param>
        /// <param name="transaction">Current transaction</param>
        void UpdatePolicyActions(StreamingMediaPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // Remove existing actions
            RemovePolicyActions(policy.ID, connection, transaction);

            // Insert the new actions
            foreach (var entity in policy.EntityPolicyList)
            {
                // One INSERT runs per entity. An empty list leaves the policy with no actions at
                // all, because the delete above has already cleared them.
                string command_string = "INSERT INTO tb_StreamingMediaPoliciesActions (parent_id, mediatype_id, action, stream_classification) VALUES (@parent, @media, @action, @class)";

                using (SQLiteCommand cmd = new SQLiteCommand(command_string, connection, transaction))
                {
                    cmd.CommandText = command_string;

                    cmd.Parameters.AddWithValue("@parent", policy.ID.ToString());
                    // The entity Id is stored as mediatype_id, the key that
                    // GetStreamingMediaPolicy joins against tb_FileTypes.
                    cmd.Parameters.AddWithValue("@media", entity.Id);
                    // The enums are stored as strings, and the read path converts them back with
                    // ConversionMethods.
                    cmd.Parameters.AddWithValue("@action", ConversionMethods.PolicyActionToString(entity.PolicyAction));
                    cmd.Parameters.AddWithValue("@class", ConversionMethods.MediaTypeToString(entity.Type));

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
                    cmd.ExecuteNonQuery();
                }
            }

        }
        /// <summary>
        /// Remove the policy actions
        /// </summary>
        /// <param name="id">The ID of the policy to remove the actions from</param>
        /// <param name="connection">Database connection</param>
        /// <param name="transaction">Current transaction</param>
        void RemovePolicyActions(Guid id, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // The delete uses the same lowercase comparison as the reads, so it removes rows
            // written with any letter case of the GUID.
            string command_string = "DELETE FROM tb_StreamingMediaPoliciesActions WHERE lower(parent_id) = lower(@parent)";

            using (SQLiteCommand sql = new SQLiteCommand(command_string, connection, transaction))
            {
                sql.Parameters.AddWithValue("@parent", id.ToString());

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", sql);
                sql.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Update the policy included websites
        /// </summary>
        /// <param name="policy">The policy to update</param>
        /// <param name="connection">Database connection</param>
        /// <param name="transaction">Current transaction</param>
        void UpdatePolicyIncludedSites(StreamingMediaPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // Remove existing websites
            RemovePolicyIncludedSites(policy.ID, connection, transaction);

            // Insert the new websites
            foreach (var url in policy.IncludedWebsites)
            {
                // The insert writes ruleId while the queries filter on ruleID. SQLite column names
                // are not case-sensitive, so both refer to the same column.
                string command_string = "INSERT INTO tb_StreamingMediaPoliciesIncluded (ruleId, url) VALUES (@parent, @url)";
                using (SQLiteCommand sql = new SQLiteCommand(command_string, connection, transaction))
                {
                    // Guid.ToString produces lowercase hyphenated text, for example
                    // 3f2504e0-4f89-11d3-9a0c-0305e82c3301. The lower() comparisons on reads match
                    // it either way.
                    sql.Parameters.AddWithValue("@parent", policy.ID.ToString());
                    // Each URL is inserted as given, so a URL repeated in the list is stored
                    // twice.
                    sql.Parameters.AddWithValue("@url", url);

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", sql);
                    sql.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Remove the policy included websites
        /// </summary>
        /// <param name="id">The ID of the policy to remove the websites from</param>
        /// <param name="connection">Database connection</param>
        /// <param name="transaction">Current transaction</param>
        void RemovePolicyIncludedSites(Guid id, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // Removing every included site for the policy lets the update step insert the new list
            // without checking for existing rows.
            string command_string = "DELETE FROM tb_StreamingMediaPoliciesIncluded WHERE lower(ruleID) = lower(@parent)";

            using (SQLiteCommand sql = new SQLiteCommand(command_string, connection, transaction))
            {
                sql.Parameters.AddWithValue("@parent", id.ToString());

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", sql);
                sql.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Update the policy excluded websites
        /// </summary>
        /// <param name="policy">The policy to update</param>
        /// <param name="connection">Database connection</param>
        /// <param name="transaction">Current transaction</param>
        void UpdatePolicyExcludedSites(StreamingMediaPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // Remove existing websites
            RemovePolicyExcludedSites(policy.ID, connection, transaction);

            // Insert the new websites
            foreach (var url in policy.ExcludedWebsites)
            {
                // Excluded sites use the same replace pattern as included sites, but in their own
                // table.
                string command_string = "INSERT INTO tb_StreamingMediaPoliciesExcluded (ruleId, url) VALUES (@parent, @url)";
                using (SQLiteCommand sql = new SQLiteCommand(command_string, connection, transaction))
                {
                    sql.Parameters.AddWithValue("@parent", policy.ID.ToString());
                    sql.Parameters.AddWithValue("@url", url);

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", sql);
                    sql.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Remove the policy excluded websites
        /// </summary>
        /// <param name="id">The ID of the policy to remove the websites from</param>
        /// <param name="connection">Database connection</param>
        /// <param name="transaction">Current transaction</param>
        void RemovePolicyExcludedSites(Guid id, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // This deletes all excluded-site rows for the policy. UpdatePolicyExcludedSites calls
            // it before inserting, and RemovePolicy calls it before deleting the base row.
            string command_string = "DELETE FROM tb_StreamingMediaPoliciesExcluded WHERE lower(ruleID) = lower(@parent)";

            using (SQLiteCommand sql = new SQLiteCommand(command_string, connection, transaction))
            {
                sql.Parameters.AddWithValue("@parent", id.ToString());

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", sql);
                sql.ExecuteNonQuery();
            }
        }
    }
}
