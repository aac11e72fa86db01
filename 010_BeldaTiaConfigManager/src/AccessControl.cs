/*
 * Reads and replaces the list of users and groups kept in tb_AdministrativeAccessControl. GetData
 * maps every row into a UserEntity and converts the stored item_type text through
 * ConversionMethods. UpdateData does the reverse inside one serializable transaction: it first
 * empties the table and then inserts each entity. A successful call leaves exactly the submitted
 * list, and a database error rolls back to the previous contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using System.Diagnostics;


namespace BeldaTia.ConfigManager
{
    class AccessControl
    {
        public AccessControlData GetData()
        {
            // Each row becomes one UserEntity, with Value taken from the stored name and the
            // item_type text turned back into the enum, the counterpart of UserEntityTypeToString
            // used when saving.
            IList<UserEntity> users = ConfigurationDbHelper.ReadData(dataReader =>
                    new UserEntity
                    {
                        Value = dataReader["name"].ToString(),
                        EntityType = ConversionMethods.ToUserEntityType(dataReader["item_type"].ToString())
                    }, "select name, item_type" + " from tb_AdministrativeAccessControl");
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Returning access control data: {0}",
                                        users != null ? string.Join(", ", users.Select(item => item.Value)) : "null");
            return new AccessControlData
            {
                Users = users
            };
        }

        public bool UpdateData(AccessControlData data)
        {
            using (var connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString))
            {
                SQLiteTransaction transaction = null;
                try
                {
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Updating access control data: {0}",
                                        data.Users != null ? string.Join(", ", data.Users.Select(item => item.Value)) : "null");
                    connection.Open();
                    // The delete and the inserts below run in one serializable transaction, so
                    // other connections see either the old list or the new one, never an emptied
                    // table.
                    transaction = connection.BeginTransaction(System.Data.IsolationLevel.Serializable);
                    
                    using (SQLiteCommand deleteCommand = new SQLiteCommand("delete from tb_AdministrativeAccessControl", connection, transaction))
                    {
                        deleteCommand.ExecuteNonQuery();
                    }

                    const string sqlTemplate = "insert into tb_AdministrativeAccessControl(name,item_type) values(@user, @item_type)";
                    // data.Users must not be null here; an empty list is allowed and leaves the
                    // table empty after the delete.
                    foreach (UserEntity user in data.Users)
                    {
                        using (var command = new SQLiteCommand(sqlTemplate, connection, transaction))
                        {
                            command.Parameters.AddWithValue("@user", user.Value);
                            command.Parameters.AddWithValue("@item_type", ConversionMethods.UserEntityTypeToString(user.EntityType));
                            command.ExecuteNonQuery();
                        }
                    }

                    transaction.Commit();
                }
                catch (SQLiteException ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update access control data: {0}", ex);
                    try
                    {
                        if (transaction != null)
                            transaction.Rollback();
                    }
                    catch (SQLiteException transEx)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to rollback transaction: {0}", transEx);
                        // When the rollback itself fails, it is the rollback exception that
                        // propagates, not the original update failure.
                        throw;
                    }
                    throw;
                }
                finally
                {
                    connection.Close();
                }
            }

            // Failures leave as exceptions, so a normal return is always true.
            return true;
        }
    }
}
