/*
 * Reads and replaces the blacklist kept in tb_BlacklistItems. GetPolicyData fills the websites
 * from rows typed 'site' and the users from rows typed 'ip' or 'user', converting each row's
 * item_type text to an entity type. UpdatePolicyData deletes every row and then inserts the whole
 * new list on one connection, inside a single serializable transaction. The delete and inserts
 * therefore take effect together on commit, or are rolled back together on a SQLite error.
 */
using System;
using System.Linq;
using BeldaTia.Common.Data;
using System.Data;
using System.Diagnostics;
using BeldaTia.ConfigManager;
using System.Data.SQLite;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Class to handle Blacklist policy operations with Configuration DB
    /// </summary>
    internal static class BlacklistPolicy
    {
        /// <summary>
        /// Gets the blacklist policy data
        /// </summary>
        /// <returns>Blacklist policy data</returns>
        public static BlacklistPolicyData GetPolicyData()
        {
            // The object is filled by two separate reads; a SQLite failure in either is logged and
            // rethrown, so a caller never receives a half-filled result.
            var policyData = new BlacklistPolicyData();

            try
            {
                //Get the Blacklisted websites.
                policyData.Websites = ConfigurationDbHelper.ReadData<string>(
                  dataReader => dataReader["name"].ToString(), "select name from tb_BlacklistItems where item_type='site'");

                // Rows typed 'ip' and 'user' share this one list, with each row's item_type text
                // mapped to the entity type; site rows never appear here.
                policyData.Users = ConfigurationDbHelper.ReadData<UserEntity>(dataReader => new UserEntity()
                {
                    Value = dataReader["name"].ToString(),
                    EntityType = ConversionMethods.ToUserEntityType(dataReader["item_type"].ToString())
                }, @"select name, item_type from tb_BlacklistItems where item_type='ip' or item_type='user'");
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to retrieve Blacklist policy data. {0}", ex);
                // A bare throw keeps the original stack trace for the caller once the warning is
                // traced.
                throw;
            }

            return policyData;
        }

        /// <summary>
        /// Updates the blacklist policy data
        /// </summary>
        /// <param name="policy">Blacklist policy data</param>
        /// <returns>true if update was successful; false otherwise</returns>
        public static bool UpdatePolicyData(BlacklistPolicyData policy)
        {
            // Starts true and is ANDed with each insert's outcome, so one insert affecting other
            // than one row makes the result false while the transaction still commits.
            Boolean result = true;
            SQLiteConnection connection = null;
            SQLiteTransaction transaction = null;

            try
            {
                connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                connection.Open();
                //Transaction level serializable:This transaction level makes sure that update to 
                //new list is never interleaved along with another.
                transaction = connection.BeginTransaction(IsolationLevel.Serializable);

                // Every existing row, of every item type, is removed first, so the policy passed
                // in must hold the complete blacklist and not only changes; empty Websites and
                // Users leave the table empty.
                using (var deleteCommand = new SQLiteCommand("delete from tb_BlacklistItems", connection, transaction))
                {
                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", deleteCommand);

                    deleteCommand.ExecuteNonQuery();
                }

              
                //Insert Websites and Users
                string commandText = null;

                foreach (string website in policy.Websites)
                {
                    commandText = "insert into tb_BlacklistItems(name,item_type) values(@website,'site')";

                    using (var insertWebsitesCommand = new SQLiteCommand(commandText, connection, transaction))
                    {
                        insertWebsitesCommand.Parameters.AddWithValue("@website", website);
                        SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", insertWebsitesCommand);

                        result &= insertWebsitesCommand.ExecuteNonQuery() == 1;
                    }
                }

                // The command text is shared by all users; the item type comes from each entity,
                // so ip and user entries go into the same table, told apart by item_type.
                commandText = "insert into tb_BlacklistItems(name,item_type) values(@user, @item_type)";
                foreach (UserEntity user in policy.Users)
                {
                    using (var insertUsersCommand = new SQLiteCommand(commandText, connection, transaction))
                    {
                        insertUsersCommand.Parameters.AddWithValue("@user", user.Value);
                        insertUsersCommand.Parameters.AddWithValue("@item_type", ConversionMethods.UserEntityTypeToString(user.EntityType));
                        SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", insertUsersCommand);

                        result &= insertUsersCommand.ExecuteNonQuery() == 1;
                    }
                }

                // Nothing is visible to other connections until this commit, so the delete and all
                // inserts apply together.
                transaction.Commit();

            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update Antiphishing notification details. {0}", ex);
                
                //Check for existence of transaction object before rollback.
                if (transaction != null)
                {
                    // Rolling back restores the rows deleted above; the exception is then rethrown
                    // rather than returning false.
                    transaction.Rollback();
                }
                throw;
            }
            finally
            {
                // Runs on success and on failure, so an opened connection is closed on every path.
                if (connection != null)
                {
                    connection.Close();
                }
            }

            // Example: two websites and one user, each inserted as one row, give true; if one
            // insert reports 0 rows, false.
            return result;
        }
    }
}
