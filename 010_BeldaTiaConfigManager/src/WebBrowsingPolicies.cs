/*
 * Reads, saves and deletes web browsing policies kept in SQLite, adding browsing-specific data to
 * the base policy rows handled through the inherited base-policy methods. The browsing-specific
 * data is one bandwidth or time threshold with a period, limited sites and categories, and
 * excluded sites. Saves and removals share one connection and a serializable transaction across
 * every table they touch, commit at the end, and on SQLiteException log, roll back and rethrow.
 * Reads run each table's query separately through ConfigurationDbHelper.ReadData. Values are
 * converted both ways between stored and shown forms: bytes to KB or MB, minutes to hours, the
 * "unknown" and "Unavailable" category names, and "any" and "All users" user entries.
 */
namespace BeldaTia.ConfigManager
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Diagnostics;
    using System.Linq;
    using BeldaTia.Common;
    using BeldaTia.Common.Data;

    /// <summary>
    /// Policy store for web browsing rules, built on the base tables named in the constructor plus
    /// the categories and excluded-sites child tables.
    /// </summary>
    internal class WebBrowsingPolicies : PoliciesBase
    {
        /// <summary>
        /// Values of the type column that tell site rows from category rows in
        /// tb_BrowsingPoliciesCategories; reads compare them ignoring case.
        /// </summary>
        private const string typeSite = "Site";
        private const string typeCategory = "Category";
        /// <summary>
        /// Name the database uses for the unknown category and the name the classifier knows it by;
        /// reads map the first to the second and writes map it back.
        /// </summary>
        private const string UnknownCategoryNameInDb = "unknown";
        private const string UnknownCategoryNameInXML = "Unavailable";

        /// <summary>
        /// Conversion factors: bandwidth thresholds are stored in bytes and time thresholds in
        /// minutes.
        /// </summary>
        private const int bytesInKb = 1024;
        private const int minsInHour = 60;

        /// <summary>
        /// Points the base class at the browsing policy tables and sets its default policy id to
        /// Guid.Empty.
        /// </summary>
        public WebBrowsingPolicies()
            :base()
        {
            this.defaultPolicyGuid = Guid.Empty;
            this.basePolicyTableName = "tb_BrowsingPolicies";
            this.basePolicyUsersTableName = "tb_BrowsingPoliciesUsers";
            this.basePolicyNotificationsTableName = "tb_BrowsingPoliciesNotifications";
        }

        /// <summary>
        /// Select is lazy, so "any" becomes "All users" only as the result is enumerated, and it
        /// changes the Users of each returned item.
        /// </summary>
        public override IEnumerable<PolicySettingsInformation> GetPolicies()
        {
            return base.GetPolicies().Select(psi => {
                                                        psi.Users = ConvertAnyToAllUsers(psi.Users);
                                                        return psi;
                                                     });
        }

        /// <summary>
        /// Child rows (categories, excluded sites) are deleted before the base data, all inside one
        /// transaction, so a failure part way leaves nothing removed. Returns true on success;
        /// failures surface as a rethrown exception.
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

                RemovePolicyCategories(id, connection, transaction);
                RemovePolicyExcludedSites(id, connection, transaction);
                RemoveBasePolicyData(id, connection, transaction);

                transaction.Commit();
            }
            catch(SQLiteException se)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to remove Web Browsing Policy with ID {0}. {1}", id, se);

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
        /// Builds the full policy from separate reads with no shared transaction. A SQLiteException
        /// from any step is logged and rethrown, so the caller gets no partial result.
        /// </summary>
        public WebBrowsingPolicyData GetPolicyData(Guid id)
        {
            WebBrowsingPolicyData result = new WebBrowsingPolicyData();

            try
            {
                GetBasePolicyData(result, id);
                // Stored "any" entries are shown to callers as "All users"; UpdatePolicyData turns
                // them back before saving.
                result.Users = ConvertAnyToAllUsers(result.Users);

                GetBrowsingData(result, id);

                GetLimitedSitesAndCategories(result, id);

                GetExcludedWebsites(result, id);
            }
            catch (SQLiteException se)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to retrieve PolicyData for Web Browsing Policy with ID {0}. {1}", id, se);

                throw;
            }

            return result;
        }

        public bool UpdatePolicyData(WebBrowsingPolicyData policy)
        {
            SQLiteConnection connection = null;
            SQLiteTransaction transaction = null;

            try
            {
                connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                connection.Open();

                transaction = connection.BeginTransaction(IsolationLevel.Serializable);

                // Must run before UpdateBasePolicyData, which writes policy.Users. It also changes
                // the caller's UserEntity objects and replaces policy.Users.
                policy.Users = ConvertAllUsersToAny(policy.Users);

                UpdateBasePolicyData(policy, connection, transaction);

                UpdateBrowsingData(policy, connection, transaction);

                UpdateLimitedSitesAndCategories(policy, connection, transaction);

                UpdateExcludedWebSite(policy, connection, transaction);

                transaction.Commit();
            }
            catch (SQLiteException se)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update Web Filtering Policy with ID {0}. {1}", policy.ID, se);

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
        /// A threshold of -1 means unset, and the bandwidth filter is checked first, so at most one
        /// of DownloadingFilter or BrowsingFilter is filled. With no matching row, neither is
        /// touched.
        /// </summary>
        private void GetBrowsingData(WebBrowsingPolicyData result, Guid id)
        {
            string getBrowsingDataString = @"SELECT bw_threshold, time_threshold, period
                    FROM tb_BrowsingPolicies
                    WHERE lower(id) = lower(@id)";

            IList<Tuple<long, int, string>> filterData =
                ConfigurationDbHelper.ReadData(dataReader => new Tuple<long, int, string>(dataReader.GetInt64("bw_threshold"),
                                                                                           dataReader.GetInt32("time_threshold"),
                                                                                           dataReader["period"].ToString()),
                                               getBrowsingDataString,
                                               new SQLiteParameter[] { new SQLiteParameter("@id", id.ToString()) });

            if (filterData.Count > 0)
            {
                if (filterData[0].Item1 != -1)
                {
                    result.DownloadingFilter = new BrowsingPolicyDownloadData();

                    // Bytes become KB, and whole MB values are shown as MB: 5242880 bytes gives
                    // 5120 KB, and 5120 % 1024 == 0 gives 5 MB, while 3072000 bytes gives 3000 KB
                    // and stays in KB.
                    result.DownloadingFilter.Value = filterData[0].Item1 / bytesInKb;
                    result.DownloadingFilter.Units = BrowsingPolicyDataUnits.KB;
                    result.DownloadingFilter.Period = filterData[0].Item3.ToBrowsingPolicyTimePeriod();

                    if ((result.DownloadingFilter.Value % bytesInKb) == 0)
                    {
                        result.DownloadingFilter.Units = BrowsingPolicyDataUnits.MB;
                        result.DownloadingFilter.Value = result.DownloadingFilter.Value / bytesInKb;
                    }
                }
                else if (filterData[0].Item2 != -1)
                {
                    result.BrowsingFilter = new BrowsingPolicyFilterData();

                    // Minutes that divide evenly become hours: 120 gives 2 Hours, 90 stays 90
                    // Minutes.
                    result.BrowsingFilter.Value = filterData[0].Item2;
                    result.BrowsingFilter.Units = BrowsingPolicyTimeUnits.Minutes;
                    result.BrowsingFilter.Period = filterData[0].Item3.ToBrowsingPolicyTimePeriod();

                    if ((result.BrowsingFilter.Value % minsInHour) == 0)
                    {
                        result.BrowsingFilter.Units = BrowsingPolicyTimeUnits.Hours;
                        result.BrowsingFilter.Value = result.BrowsingFilter.Value / minsInHour;
                    }
                }
            }
        }

        /// <summary>
        /// Sorts the policy's rows into plain site strings and categories resolved through
        /// SiteCategoryClassifier. Rows whose type is neither Site nor Category are ignored.
        /// </summary>
        private void GetLimitedSitesAndCategories(WebBrowsingPolicyData result, Guid id)
        {
            string getLimitedSitesAndCategoriesString = @"SELECT cat_url as name, type 
                FROM tb_BrowsingPoliciesCategories
                WHERE lower(parent_id) = lower(@id)";

            List<string> limitedSites = new List<string>();
            List<Category> limitedCategories = new List<Category>();

            // The lists are attached before reading, so a policy with no rows still gets empty
            // lists rather than leaving the properties as they were.
            result.LimitedSites = limitedSites;
            result.LimitedCategories = limitedCategories;

            SiteCategoryClassifier classifier = new SiteCategoryClassifier();
           
            IList<Tuple<string, string>> policyCategories =
                ConfigurationDbHelper.ReadData(dataReader => new Tuple<string, string>(dataReader["type"].ToString(), dataReader["name"].ToString()),
                                               getLimitedSitesAndCategoriesString,
                                               new SQLiteParameter[] { new SQLiteParameter("@id", id.ToString()) });

            foreach (Tuple<string, string> categoryInfo in policyCategories)
            {
                if (String.Compare(categoryInfo.Item1, typeSite, true) == 0)
                {
                    limitedSites.Add(categoryInfo.Item2);
                }
                else if (String.Compare(categoryInfo.Item1, typeCategory, true) == 0)
                {
                    string categoryName = categoryInfo.Item2;

                    if (categoryName.Equals(UnknownCategoryNameInDb, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The database name is swapped for the classifier's name so the lookup can
                        // find it.
                        categoryName = UnknownCategoryNameInXML;
                    }

                    Category foundCategory = classifier.GetCategoryByName(categoryName);

                    // Names the classifier does not find are dropped. The stored Category is a new
                    // object copying ID, Name and type, with Type.Categories set to null so the
                    // classifier's category list is not carried along.
                    if (foundCategory != null)
                    {
                        limitedCategories.Add(new Category()
                                            {
                                                ID = foundCategory.ID,
                                                Name = foundCategory.Name,
                                                Type = new CategoryType()
                                                       {
                                                            ID = foundCategory.Type.ID,
                                                            Name = foundCategory.Type.Name,
                                                            Categories = null
                                                       }
                                            });
                    }

                    // The stored "any" entry is matched case-sensitively and kept as a name-only
                    // Category, since it is not a classifier category.
                    if (categoryInfo.Item2 == "any")
                    {
                        limitedCategories.Add(new Category()
                                              {
                                                Name = "any"
                                              });                        
                    }
                }
            }
        }

        /// <summary>
        /// Replaces ExcludedWebsites with the list of stored URLs, one string per row.
        /// </summary>
        private void GetExcludedWebsites(WebBrowsingPolicyData result, Guid id)
        {
            string getExcludedWebsitesString = @"SELECT url as name 
                FROM tb_BrowsingPoliciesExcludedSites
                WHERE lower(parent_id) = lower(@id)";

            result.ExcludedWebsites =
                ConfigurationDbHelper.ReadData(dataReader => dataReader["name"].ToString(),
                                               getExcludedWebsitesString,
                                               new SQLiteParameter[] { new SQLiteParameter("@id", id.ToString()) });
        }

        /// <summary>
        /// Writes one threshold and sets the other to -1. The downloading filter wins if both are
        /// set, and with neither set both stay -1 and period defaults to Day. This is the reverse
        /// of GetBrowsingData: 5 MB gives 5 * 1024 = 5120, then * 1024 = 5242880 bytes.
        /// </summary>
        private void UpdateBrowsingData(WebBrowsingPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            string createRequiredDataString = @"UPDATE tb_BrowsingPolicies 
                    SET  bw_threshold = @bw_threshold, time_threshold = @time_threshold, period = @period 
                    WHERE lower(id) = lower(@id)";

            long bw = -1;
            long time = -1;
            BrowsingPolicyTimePeriod period = BrowsingPolicyTimePeriod.Day;

            if ((policy.DownloadingFilter != null) &&
                (policy.DownloadingFilter.Value != -1))
            {
                bw = policy.DownloadingFilter.Value * bytesInKb;

                period = policy.DownloadingFilter.Period;

                if (policy.DownloadingFilter.Units == BrowsingPolicyDataUnits.MB)
                {
                    bw *= bytesInKb;
                }
            }
            else if ((policy.BrowsingFilter != null) &&
                     (policy.BrowsingFilter.Value != -1))
            {
                // Hours are stored as minutes: 2 Hours gives 120.
                time = policy.BrowsingFilter.Value;

                period = policy.BrowsingFilter.Period;

                if (policy.BrowsingFilter.Units == BrowsingPolicyTimeUnits.Hours)
                {
                    time *= minsInHour;
                }
            }

            using (SQLiteCommand command = new SQLiteCommand(createRequiredDataString, connection, transaction))
            {
                command.Parameters.AddWithValue("@id", policy.ID.ToString());
                command.Parameters.AddWithValue("@bw_threshold", bw);
                command.Parameters.AddWithValue("@time_threshold", time);
                command.Parameters.AddWithValue("@period", ConversionMethods.ToString(period));

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Replaces the excluded sites by deleting all existing rows, then inserting one per URL.
        /// An empty list leaves the policy with none.
        /// </summary>
        private void UpdateExcludedWebSite(WebBrowsingPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            RemovePolicyExcludedSites(policy.ID, connection, transaction);

            string createRequiredDataString = @"INSERT INTO tb_BrowsingPoliciesExcludedSites (parent_id, url)
                    VALUES (@parent_id, @url)";

            using (SQLiteCommand command = new SQLiteCommand(createRequiredDataString, connection, transaction))
            {
                command.Parameters.AddWithValue("@parent_id", policy.ID.ToString());
                // The empty value only creates the parameter; the loop sets the real URL before
                // each insert, reusing one command.
                command.Parameters.AddWithValue("@url", "");

                foreach (string url in policy.ExcludedWebsites)
                {
                    command.Parameters["@url"].Value = url;

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Replaces all site and category rows with a delete, then inserts. Sites are written first
        /// with type Site, then the type parameter is switched once for the category rows.
        /// </summary>
        private void UpdateLimitedSitesAndCategories(WebBrowsingPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            RemovePolicyCategories(policy.ID, connection, transaction);

            string createRequiredDataString = @"INSERT INTO tb_BrowsingPoliciesCategories (parent_id, type, cat_url)
                    VALUES  (@parent_id, @type, @cat_url)";

            using (SQLiteCommand command = new SQLiteCommand(createRequiredDataString, connection, transaction))
            {
                command.Parameters.AddWithValue("@parent_id", policy.ID.ToString());
                command.Parameters.AddWithValue("@cat_url", "");
                command.Parameters.AddWithValue("@type", typeSite);

                foreach (string site in policy.LimitedSites)
                {
                    command.Parameters["@cat_url"].Value = site;

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                    command.ExecuteNonQuery();
                }

                command.Parameters["@type"].Value = typeCategory;

                foreach (Category category in policy.LimitedCategories)
                {
                    string newCategoryName = category.Name;

                    // Reverse of the mapping in GetLimitedSitesAndCategories, so "Unavailable" is
                    // stored as "unknown". Other names, including "any", are stored as given.
                    if (newCategoryName.Equals(UnknownCategoryNameInXML, StringComparison.InvariantCultureIgnoreCase))
                    {
                        newCategoryName = UnknownCategoryNameInDb;
                    }

                    command.Parameters["@cat_url"].Value = newCategoryName; 
                    
                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes every category and site row of the policy. The parent id is matched through
        /// lower() on both sides, so stored ids of any letter case still match Guid.ToString.
        /// </summary>
        private void RemovePolicyCategories(Guid id, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            string removePolicyCategoriesString = @"DELETE FROM tb_BrowsingPoliciesCategories WHERE lower(parent_id) = lower(@parent)";

            using (SQLiteCommand command = new SQLiteCommand(removePolicyCategoriesString, connection, transaction))
            {
                command.Parameters.AddWithValue("@parent", id.ToString());

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes every excluded-site row of the policy, matching the parent id regardless of
        /// letter case as above.
        /// </summary>
        private void RemovePolicyExcludedSites(Guid id, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            string removePolicyExcludedString = @"DELETE FROM tb_BrowsingPoliciesExcludedSites WHERE lower(parent_id) = lower(@parent)";

            using (SQLiteCommand command = new SQLiteCommand(removePolicyExcludedString, connection, transaction))
            {
                command.Parameters.AddWithValue("@parent", id.ToString());

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Maps any "All users" entry (any letter case) to the stored "any" value and also makes it
        /// a Group entity. ToList copies only the references, so the caller's UserEntity objects
        /// are changed in place.
        /// </summary>
        private IEnumerable<UserEntity> ConvertAllUsersToAny(IEnumerable<UserEntity> users)
        {
            List<UserEntity> usersList = users.ToList();
            
            for (int itr = 0; itr < usersList.Count(); itr++)
            {
                if ("All users".Equals(usersList[itr].Value, StringComparison.InvariantCultureIgnoreCase))
                {
                    usersList[itr].Value = "any";
                    usersList[itr].EntityType = UserEntityType.Group;
                }
            }

            return usersList;
        }

        /// <summary>
        /// Reverse of ConvertAllUsersToAny, except that EntityType is left unchanged; it also
        /// changes the entries in place.
        /// </summary>
        private IEnumerable<UserEntity> ConvertAnyToAllUsers(IEnumerable<UserEntity> users)
        {
            List<UserEntity> usersList = users.ToList();

            for (int itr = 0; itr < usersList.Count(); itr++)
            {
                if ("any".Equals(usersList[itr].Value, StringComparison.InvariantCultureIgnoreCase))
                {
                    usersList[itr].Value = "All users";
                }
            }

            return usersList;
        }
    }
}
