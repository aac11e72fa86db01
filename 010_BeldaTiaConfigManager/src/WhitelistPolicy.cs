/*
 * Reads and writes the whitelist settings held in two SQLite tables: permanent items, which
 * item_type splits into sites, IPs and users, and temporary grants with an expiry time.
 * GetPolicyData runs three separate queries and leaves out temporary grants that have already
 * expired. UpdatePolicyData replaces a section inside one serializable transaction only when that
 * section's collection is non-null. A null collection leaves those rows untouched, while an empty
 * one clears them. Both methods log SQLite errors and rethrow them.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
	internal static class WhitelistPolicy
	{
		public static WhitelistPolicyData GetPolicyData()
		{
			var policy = new WhitelistPolicyData();
			try
			{
				// Retrieve website data.
				policy.Websites = ConfigurationDbHelper.ReadData(dataReader => dataReader["name"].ToString(),
				                                                 "select name from tb_WhitelistPermItems where item_type='site'");

				// Retrieve client data.
				policy.Users = ConfigurationDbHelper.ReadData(dataReader => new UserEntity
					{
						Value = dataReader["name"].ToString(),
						EntityType =
							ConversionMethods.ToUserEntityType(
								dataReader["item_type"].ToString())
					}, "select name, item_type from tb_WhitelistPermItems where item_type='ip' or item_type='user'");

				// Retrieve temporary data.
				var temporaryData = ConfigurationDbHelper.ReadData(dataReader => new TemporaryWhitelistData
					{
						User = new UserEntity
							{Value = dataReader["grant_name"].ToString(), EntityType = ConversionMethods.ToUserEntityType(dataReader["grant_type"].ToString())},
						Data = new TemporaryPolicyData
							{
								URL = dataReader["access"].ToString(),
								EndTime = dataReader.GetDateTime("ttl")
							}
					}, "select grant_name, grant_type, access, ttl from tb_WhitelistTempItems");

				// Expired grants are removed only from the returned data, not from the table. For
				// example, a grant whose ttl was one minute ago is omitted, but its row stays.
				policy.TemporaryData = temporaryData.Where(td => td.Data.EndTime > DateTime.Now).ToList();
			}
			catch (SQLiteException ex)
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to retrieve Whitelist/Temporary Whitelist policy data. {0}", ex);
				throw;
			}
			return policy;
		}

		public static bool UpdatePolicyData(WhitelistPolicyData policy)
		{
			// If it is a partial update, the successfully applied updates will not be rolled back.
			bool successfulOperation = true;
			SQLiteConnection connection = null;
			SQLiteTransaction transaction = null;

			try
			{
				connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
				connection.Open();
				// Every delete and insert below runs in this transaction, so a SQLite error rolls
				// the whole update back in the catch.
				transaction = connection.BeginTransaction(IsolationLevel.Serializable);

				string commandText = null;

				// Update web policy.
				if (policy.Websites != null)
				{
					// The site rows are cleared before the inserts, so the incoming list becomes
					// the complete set of sites.
					using (
						var deleteCommand = new SQLiteCommand("delete from tb_WhitelistPermItems where item_type='site'", connection, transaction))
					{
						SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", deleteCommand);
						deleteCommand.ExecuteNonQuery();
					}
					commandText = @"insert into tb_WhitelistPermItems(name,item_type) values(@website,'site')";
					foreach (string website in policy.Websites)
					{
						using (var cmd = new SQLiteCommand(commandText, connection, transaction))
						{
							cmd.Parameters.AddWithValue("@website", website);
							SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
							// Once any insert reports a row count other than one, the &= keeps the
							// result false, and the later inserts still run.
							successfulOperation &= (cmd.ExecuteNonQuery() == 1);
						}
					}
				}

				// Update users/hosts data.
				if (policy.Users != null)
				{
					// IPs and users share one delete and one insert loop, and the item_type stored
					// for each row comes from its EntityType.
					using (
						var deleteCommand = new SQLiteCommand("delete from tb_WhitelistPermItems where item_type='ip' or item_type='user'", connection, transaction))
					{
						SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", deleteCommand);
						deleteCommand.ExecuteNonQuery();
					}

					commandText = @"insert into tb_WhitelistPermItems(name,item_type) values(@user, @item_type)";
					foreach (UserEntity user in policy.Users)
					{
						using (var cmd = new SQLiteCommand(commandText, connection, transaction))
						{
							cmd.Parameters.AddWithValue("@user", user.Value);
							cmd.Parameters.AddWithValue("@item_type", ConversionMethods.UserEntityTypeToString(user.EntityType));
							SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
							successfulOperation &= (cmd.ExecuteNonQuery() == 1);
						}
					}
				}

				// Update temporary policy data.
				if (policy.TemporaryData != null)
				{
					// Every temporary grant is deleted, including grants that have not expired, so
					// the caller must pass back all the grants it wants to keep.
					using (
						var deleteCommand = new SQLiteCommand("delete from tb_WhitelistTempItems", connection, transaction))
					{
						SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", deleteCommand);
						deleteCommand.ExecuteNonQuery();
					}

					commandText =
						@"insert into tb_WhitelistTempItems(grant_name, grant_type, access, ttl) values(@grant_name, @grant_type, @access, @ttl)";
					foreach (TemporaryWhitelistData temporary in policy.TemporaryData)
					{
						using (var cmd = new SQLiteCommand(commandText, connection, transaction))
						{
							cmd.Parameters.AddWithValue("@grant_name", temporary.User.Value);
							cmd.Parameters.AddWithValue("@grant_type", ConversionMethods.UserEntityTypeToString(temporary.User.EntityType));
							cmd.Parameters.AddWithValue("@access", temporary.Data.URL);
							// The "s" format writes ttl as sortable yyyy-MM-ddTHH:mm:ss text with
							// no time zone part.
							cmd.Parameters.AddWithValue("@ttl", temporary.Data.EndTime.ToString("s"));
							SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", cmd);
							successfulOperation &= (cmd.ExecuteNonQuery() == 1);
						}
					}
				}

				transaction.Commit();
			}
			catch (SQLiteException ex)
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update Antiphishing notification details. {0}", ex);
				if (transaction != null)
				{
					// The transaction is still null if the failure happened while opening the
					// connection or starting the transaction, which is why this check is needed.
					transaction.Rollback();
				}
				throw;
			}
			finally
			{
				if (connection != null)
				{
					// The connection is closed on every path, after the commit or after the
					// rollback and rethrow.
					connection.Close();
				}
			}
			return successfulOperation;
		}
	}
}
