using System;
using System.Diagnostics;
using System.Data.SQLite;

using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Groups Config updates into one transaction. Nothing is kept unless CommitTransaction is
    /// called, and disposing without a commit rolls everything back.
    /// </summary>
    public class ConfigUpdateHelper : IDisposable
    {
        /// <summary>
        /// The connection is opened and the transaction started here, so every command below runs
        /// inside that transaction.
        /// </summary>
        public ConfigUpdateHelper()
        {
            connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
            connection.Open();
            transaction = connection.BeginTransaction();
        }

        public void Dispose()
        {
            // Commit or rollback sets transaction to null, which keeps Dispose from rolling back
            // work that was already committed.
            if (transaction != null)
            {
                RollbackTransaction();
            }
            if (connection != null)
            {
                connection.Close();
            }
        }

        #region "Methods"

        public void CommitTransaction()
        {
            if (transaction == null)
            {
                throw new SQLiteException("Cannot commit a transaction that wasn't started!");
            }
            transaction.Commit();
            // Clearing the field ends the transaction. A second commit or rollback then throws.
            transaction = null;
        }

        public void RollbackTransaction()
        {
            if (transaction == null)
            {
                throw new SQLiteException("Cannot rollback a transaction that wasn't started!");
            }
            transaction.Rollback();
            transaction = null;
        }

        /// <summary>
        /// Sets the config value for a specified item
        /// </summary>
        /// <param name="item">the item</param>
        /// <param name="value">the value to set</param>
        public void SetItemValue(string item, string value)
        {
            try
            {
                // Bound to the open transaction. A missing item is not inserted, and the affected
                // row count is not checked.
                using (SQLiteCommand command = new SQLiteCommand("update Config set [Value]= @value where [Item] = @item", connection, transaction))
                {
                    command.Parameters.AddWithValue("@value", value);
                    command.Parameters.AddWithValue("@item", item);
                    command.ExecuteScalar();
                }
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to set value {0} for item {1}. {2}", value, item, ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the config int value for a specified item
        /// </summary>
        /// <param name="item">the item</param>
        /// <param name="value">the value to set (int)</param>
        public void SetItemIntValue(string item, int value)
        {
            SetItemValue(item, value.ToString());
        }

        /// <summary>
        /// Sets the config bool value for a specified item
        /// </summary>
        /// <param name="item">the item</param>
        /// <param name="value">the value to set (bool)</param>
        public void SetItemBoolValue(string item, bool value)
        {
            SetItemValue(item, value ? "Enabled" : "Disabled");
        }

        /// <summary>
        /// Executes a query that does not return a value on the helper's connection and transaction
        /// </summary>
        /// <param name="commandText">the command to execute</param>
        /// <param name="parameters">the parameters to be used</param>
        public void ExecuteNonQuery(string commandText, params SQLiteParameter[] parameters)
        {
            using (SQLiteCommand command = new SQLiteCommand(commandText, connection, transaction))
            {
                foreach (var parameter in parameters)
                {
                    command.Parameters.Add(parameter);
                }

                // Logged before execution, so the command is recorded even when it fails.
                SQLiteDbHelper.LogCommandInfo("Executing ConfigUpdateHelper.ExecuteNonQuery with", command);
                command.ExecuteNonQuery();
            }
        }
        #endregion

        #region "Private Members"
        private SQLiteConnection connection;
        private SQLiteTransaction transaction;
        #endregion
    }
}
