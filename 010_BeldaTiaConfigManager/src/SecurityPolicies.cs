/*
 * Reads and writes virus-scanning security policies in SQLite, using the tables set by the
 * constructor together with the inherited base-policy helpers. A read collects the base data, the
 * per-file-type options joined with tb_FileTypes, and the custom content-type options. It then
 * derives the three policy-level scanner flags by counting the rows that enable each scanner. A
 * write deletes and reinserts both option tables inside one serializable transaction, storing each
 * scanner column per row as the entry's IsScanned combined with the matching policy-level flag.
 * Because the read counts those same columns, a policy flag that no scanned entry uses reads back
 * as false.
 */
using System;
using System.Data.SQLite;
using BeldaTia.Common.Data;
using System.Diagnostics;


namespace BeldaTia.ConfigManager
{
    class SecurityPolicies : PoliciesBase
    {
        /// <summary>
        /// Points the inherited fields at the virus-scanning tables and the security default policy
        /// id.
        /// </summary>
        public SecurityPolicies()
		{
            defaultPolicyGuid = Constants.SecurityDefaultPolicyID;
            basePolicyTableName = "tb_VirusScanningPolicies";
            basePolicyUsersTableName = "tb_VirusScanningPoliciesUsers";
            basePolicyNotificationsTableName = "tb_VirusScanningPoliciesNotifications";
		}

        /// <summary>
        /// Loads a full policy in a fixed order: base data first, then both option lists, then the
        /// scanner flags. The flags are computed from the stored rows rather than read from a
        /// column. A SQLiteException from any step is logged and rethrown, so no partly filled
        /// result is returned.
        /// </summary>
        public SecurityPolicyData GetSecurityPolicy(Guid id)
        {
            var result = new SecurityPolicyData();

            try
            {
                this.GetBasePolicyData(result, id);

                GetContentTypesScanningOptions(id, result);
                GetCustomContentTypesScanningOptions(id, result);

                GetAntivirusUsage(id, result);
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to retrieve PolicyData for Security Policy with ID {0}. {1}", id, ex);
                throw;
            }

            return result;
        }

        void GetContentTypesScanningOptions(Guid policyID, SecurityPolicyData securityPolicy)
        {
            // parent_id is lowercased and compared with id.ToString(), which .NET writes in
            // lowercase hex, so ids stored in any case still match. The inner join skips rows
            // whose file type is missing from tb_FileTypes.
            string sqlGetScanPolicies = @"select ft.filetype_id, vs.action, vs.use_bitdefender, vs.use_kaspersky, vs.use_norman, vs.show_downloadcontrolwindow,
                                    ft.description, ft.contenttype, ft.name
                                 from tb_VirusScanningPoliciesFileTypes as vs inner join tb_FileTypes as ft
                                 on vs.filetype_id = ft.filetype_id where lower(vs.parent_id)=@id";
            // IsScanned is true when any of the three scanner columns or the show-window column
            // holds true. Convert.ToBoolean parses the "True"/"False" text that the update methods
            // write, and throws FormatException on other text.
            securityPolicy.EntityPolicyList = ConfigurationDbHelper.ReadData(dataReader => new SecurityPolicyEntity
                {
                    PolicyAction = ConversionMethods.ToSecurityPolicyAction(Convert.ToInt32(dataReader["action"])),
                    FileType = new FileType
                    {
                        ID = dataReader.GetInt32("filetype_id"),
                        Description = dataReader["description"].ToString(),
                        Name = dataReader["name"].ToString(),
                        ContentType = dataReader["contenttype"].ToString()
                    },

                    IsScanned = Convert.ToBoolean(dataReader["use_bitdefender"]) || Convert.ToBoolean(dataReader["use_kaspersky"])
                      || Convert.ToBoolean(dataReader["use_norman"]) || Convert.ToBoolean(dataReader["show_downloadcontrolwindow"]),

                    ShowDownloadWindow = Convert.ToBoolean(dataReader["show_downloadcontrolwindow"])
                },
                sqlGetScanPolicies,
                new SQLiteParameter("@id", policyID.ToString()));
        }

        /// <summary>
        /// Reads the policy's custom content-type rows. Unlike the file-type list, IsScanned here
        /// counts only the three scanner columns, so a row with just the show-window flag set reads
        /// as not scanned.
        /// </summary>
        void GetCustomContentTypesScanningOptions(Guid policyID, SecurityPolicyData securityPolicy)
        {
            string sqlGetCustomScanPolicies = @"select contenttype, description, action, use_bitdefender, use_kaspersky, use_norman, show_downloadcontrolwindow
                          from tb_VirusScanningPoliciesContentTypes where lower(parent_id)=@parent_id";
            securityPolicy.CustomEntityPolicyList = ConfigurationDbHelper.ReadData(dataReader =>
                new CustomSecurityPolicyEntity
                {
                    PolicyAction = ConversionMethods.ToSecurityPolicyAction(Convert.ToInt32(dataReader["action"])),
                    Description = dataReader["description"].ToString(),
                    ContentType = dataReader["contenttype"].ToString(),
                    IsScanned = Convert.ToBoolean(dataReader["use_bitdefender"]) || Convert.ToBoolean(dataReader["use_kaspersky"])
                      || Convert.ToBoolean(dataReader["use_norman"]),
                    ShowDownloadWindow = Convert.ToBoolean(dataReader["show_downloadcontrolwindow"])
                },
                sqlGetCustomScanPolicies,
                new SQLiteParameter("parent_id", policyID.ToString()));
        }

        /// <summary>
        /// Derives the policy-level scanner flags. One query counts the file-type rows that enable
        /// each scanner, and a second counts the custom rows. A flag is set when its two counts add
        /// up to more than zero. For example, 0 file-type rows and 2 custom rows enabling the first
        /// scanner give 0 + 2 = 2, so the first flag is true.
        /// </summary>
        void GetAntivirusUsage(Guid policyID, SecurityPolicyData securityPolicy)
        {
            // lower() lets the "True" text written by bool.ToString() match 'true'. An aggregate
            // without GROUP BY returns exactly one row, so index [0] below is present.
            string sqlPolicyUsage = @"select sum(case lower(tb_VirusScanningPoliciesFileTypes.use_bitdefender) when 'true' then 1 else 0 end) as bitdefenderusage,
                    sum(case lower(tb_VirusScanningPoliciesFileTypes.use_kaspersky) when 'true' then 1 else 0 end) as kasperskyusage,
                    sum(case lower(tb_VirusScanningPoliciesFileTypes.use_norman) when 'true' then 1 ELSE 0 end) as normanusage
                    from tb_VirusScanningPoliciesFileTypes where lower(parent_id)=@parent_id";
            var sourceCheck = ConfigurationDbHelper.ReadData(dataReader => Tuple.Create(dataReader.GetInt32("bitdefenderusage"), dataReader.GetInt32("kasperskyusage"), dataReader.GetInt32("normanusage")),
                sqlPolicyUsage,
                new SQLiteParameter("@parent_id", policyID.ToString()));

            sqlPolicyUsage = @"select sum(case lower(tb_VirusScanningPoliciesContentTypes.use_bitdefender) when 'true' then 1 else 0 end) as bitdefenderusage,
                    sum(case lower(tb_VirusScanningPoliciesContentTypes.use_kaspersky) when 'true' then 1 else 0 end) as kasperskyusage,
                    sum(case lower(tb_VirusScanningPoliciesContentTypes.use_norman) when 'true' then 1 ELSE 0 end) as normanusage
                    from tb_VirusScanningPoliciesContentTypes where lower(parent_id)=@parent_id";
            var customUsage = ConfigurationDbHelper.ReadData(dataReader => Tuple.Create(dataReader.GetInt32("bitdefenderusage"), dataReader.GetInt32("kasperskyusage"), dataReader.GetInt32("normanusage")),
                sqlPolicyUsage,
                new SQLiteParameter("@parent_id", policyID.ToString()));

            // Each tuple item pairs with the flag assigned on the same line: the first item with
            // the first flag, and so on.
            securityPolicy.UseBitDefender = sourceCheck[0].Item1 + customUsage[0].Item1 > 0 ? true : false;
            securityPolicy.UseKaspersky = sourceCheck[0].Item2 + customUsage[0].Item2 > 0 ? true : false;
            securityPolicy.UseVipre = sourceCheck[0].Item3 + customUsage[0].Item3 > 0 ? true : false;
        }
        
        /// <summary>
        /// Updates or insert the security policy data for specified security policy.
        /// </summary>
        /// <param name="policy">data of the security policy</param>
        /// <returns>true if successful</returns>
        public bool UpdateSecurityPolicy(SecurityPolicyData policy)
        {
            SQLiteConnection connection = null;
            SQLiteTransaction transaction = null;
            try
            {
                connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                connection.Open();
                // Base data, file types and custom types are written in that order on one
                // connection and committed together. A SQLiteException rolls back all three before
                // being rethrown.
                transaction = connection.BeginTransaction(System.Data.IsolationLevel.Serializable);

                this.UpdateBasePolicyData(policy, connection, transaction);
                UpdatePolicyFileTypes(policy, connection, transaction);
                UpdatePolicyCustomFileTypes(policy, connection, transaction);

                transaction.Commit();
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update Security Policy with ID {0}. {1}", policy.ID, ex);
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

            // Returns true only on success; failures surface as exceptions, and the connection is
            // closed in finally either way.
            return true;
        }

        /// <summary>
        /// Writes one row for each entry in EntityPolicyList. Unlike the IM policy, the entries are
        /// not merged with tb_FileTypes, so file types missing from the list get no row.
        /// </summary>
        void UpdatePolicyFileTypes(SecurityPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // Existing rows are removed first, so an empty EntityPolicyList leaves the policy with
            // no file-type rows.
            RemovePolicyFileTypes(policy.ID, connection, transaction);

            foreach (SecurityPolicyEntity policyEntry in policy.EntityPolicyList)
            {
                string sqlUpdateFileType = @"insert into tb_VirusScanningPoliciesFileTypes(parent_id, filetype_id, action, use_bitdefender, use_kaspersky, use_norman, show_downloadcontrolwindow) 
                                    values(@parent, @fileType, @action, @use_bitdefender, @use_kaspersky, @use_norman, @show_downloadcontrolwindow)";
                using (var sqlCommand = new SQLiteCommand(sqlUpdateFileType, connection, transaction))
                {
                    sqlCommand.Parameters.AddWithValue("@parent", policy.ID.ToString());
                    sqlCommand.Parameters.AddWithValue("@fileType", policyEntry.FileType.ID);
                    sqlCommand.Parameters.AddWithValue("@action", ConversionMethods.ToSecurityPolicyAction(policyEntry.PolicyAction));
                    // A scanner column is stored as true only when the entry is scanned and the
                    // policy enables that scanner. Example: IsScanned true, with the first policy
                    // flag on and the second off, stores "True" and "False". With IsScanned false,
                    // all three columns are stored as "False", whatever the policy flags are.
                    sqlCommand.Parameters.AddWithValue("@use_bitdefender", (policyEntry.IsScanned && policy.UseBitDefender).ToString());
                    sqlCommand.Parameters.AddWithValue("@use_kaspersky", (policyEntry.IsScanned && policy.UseKaspersky).ToString());
                    sqlCommand.Parameters.AddWithValue("@use_norman", (policyEntry.IsScanned && policy.UseVipre).ToString());
                    // The show-window flag is stored independently of IsScanned and the policy
                    // flags, although the file-type read counts it toward IsScanned.
                    sqlCommand.Parameters.AddWithValue("@show_downloadcontrolwindow", policyEntry.ShowDownloadWindow.ToString());
                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", sqlCommand);
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Uses the same delete-then-insert pattern for custom content types, storing the content
        /// type and description exactly as given.
        /// </summary>
        void UpdatePolicyCustomFileTypes(SecurityPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // Deleting first means an empty CustomEntityPolicyList clears all of the policy's
            // custom rows.
            RemovePolicyCustomFileTypes(policy.ID, connection, transaction);

            foreach (CustomSecurityPolicyEntity policyEntry in policy.CustomEntityPolicyList)
            {
                string sqlUpdateCustomContentType = @"insert into tb_VirusScanningPoliciesContentTypes (parent_id, contenttype, description, action, use_bitdefender, use_kaspersky, use_norman, show_downloadcontrolwindow) 
                    values (@parent_id, @contenttype, @description, @action, @use_bitdefender, @use_kaspersky, @use_norman, @show_downloadcontrolwindow)";
                using (var sqlCommand = new SQLiteCommand(sqlUpdateCustomContentType, connection, transaction))
                {
                    sqlCommand.Parameters.AddWithValue("@parent_id", policy.ID.ToString());
                    sqlCommand.Parameters.AddWithValue("@contenttype", policyEntry.ContentType);
                    sqlCommand.Parameters.AddWithValue("@description", policyEntry.Description);
                    sqlCommand.Parameters.AddWithValue("@action", ConversionMethods.ToSecurityPolicyAction(policyEntry.PolicyAction));
                    sqlCommand.Parameters.AddWithValue("@use_bitdefender", (policyEntry.IsScanned && policy.UseBitDefender).ToString());
                    sqlCommand.Parameters.AddWithValue("@use_kaspersky", (policyEntry.IsScanned && policy.UseKaspersky).ToString());
                    sqlCommand.Parameters.AddWithValue("@use_norman", (policyEntry.IsScanned && policy.UseVipre).ToString());
                    sqlCommand.Parameters.AddWithValue("@show_downloadcontrolwindow", policyEntry.ShowDownloadWindow.ToString());
                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", sqlCommand);
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes all of the policy's file-type option rows, matching parent_id
        /// case-insensitively, inside the caller's transaction.
        /// </summary>
        static void RemovePolicyFileTypes(Guid id, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            string sqlDeletePolicyFileTypes = @"delete from tb_VirusScanningPoliciesFileTypes where lower(parent_id) = lower(@parent)";
            using (var sqlCommand = new SQLiteCommand(sqlDeletePolicyFileTypes, connection, transaction))
            {
                sqlCommand.Parameters.AddWithValue("@parent", id.ToString());
                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", sqlCommand);
                sqlCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes all of the policy's custom content-type rows, matching parent_id
        /// case-insensitively, inside the caller's transaction.
        /// </summary>
        static void RemovePolicyCustomFileTypes(Guid id, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            string sqlDeleteCustomContentier = @"delete from tb_VirusScanningPoliciesContentTypes where lower(parent_id) = lower(@parent)";
            using (var sqlCommand = new SQLiteCommand(sqlDeleteCustomContentier, connection, transaction))
            {
                sqlCommand.Parameters.AddWithValue("@parent", id.ToString());
                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", sqlCommand);
                sqlCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes both option tables before the base policy data, in one serializable transaction.
        /// A SQLiteException is logged, rolled back and rethrown, and the connection is closed in
        /// finally.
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
                RemovePolicyCustomFileTypes(id, connection, transaction);

                RemoveBasePolicyData(id, connection, transaction);
                transaction.Commit();
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to remove Security (Virus Scanning) Policy with ID {0}. {1}", id, ex);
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
    }
}
