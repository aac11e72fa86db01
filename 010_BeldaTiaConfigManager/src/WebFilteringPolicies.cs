using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.Data;
using System.Data.SQLite;

using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
    class WebFilteringPolicies : PoliciesBase
    {
        // const string for category names
        private const string AnyCategoryNameInDb = "any";

        private const string AnyCategoryNameInXML = "Unavailable";

        public WebFilteringPolicies()
            : base()
        {
            this.defaultPolicyGuid = Constants.WebFilteringDefaultPolicyID;
            this.basePolicyTableName = "tb_WebFilteringPolicies";
            this.basePolicyUsersTableName = "tb_WebFilteringPoliciesUsers";
            this.basePolicyNotificationsTableName = "tb_WebFilteringPoliciesNotifications";
        }

        public WebFilteringPolicyData GetPolicyData(Guid id)
        {
            WebFilteringPolicyData policyData = new WebFilteringPolicyData();
            try
            {
                GetBasePolicyData(policyData, id);

                // get all data from the main web filtering policy table
                IList<WebFilteringPolicyData> webFilteringPolicyDataList = ConfigurationDbHelper.ReadData<WebFilteringPolicyData>(
                    dataReader => new WebFilteringPolicyData() 
                    { 
                        Schedule = dataReader["rule_schedule"].ToString(),
                        WebGradeReputation = new WebGradeReputationData()
                        {
                            EnableBlocking = "true".Equals(dataReader["reputation_enabled"].ToString(), StringComparison.InvariantCultureIgnoreCase),
                            ThresholdIndex = dataReader.GetInt32("reputation_index")
                        }
                    },
                    "select rule_schedule, reputation_enabled, reputation_index from tb_WebFilteringPolicies where lower(id)=@id",
                    new SQLiteParameter("@id", id.ToString()));

                // The site lists and categories are loaded only when the main policy row exists.
                // Otherwise the result holds just the base policy data.
                if (webFilteringPolicyDataList.Count > 0)
                {
                    policyData.Schedule = webFilteringPolicyDataList[0].Schedule;
                    policyData.WebGradeReputation = webFilteringPolicyDataList[0].WebGradeReputation;
                    
                    // get all data from the web filtering table which disallows specific urls
                    policyData.IncludedWebsites = ConfigurationDbHelper.ReadData<string>(
                        dataReader => dataReader["url"].ToString(),
                        "select url from scrule_denied where lower(ruleID)= @ruleID",
                        new SQLiteParameter("@ruleID", id.ToString()));

                    // get all data from the web filtering table which allows specific urls
                    policyData.ExcludedWebsites = ConfigurationDbHelper.ReadData<string>(
                        dataReader => dataReader["url"].ToString(),
                        "select url from scrule_allowed where lower(ruleID)= @ruleID",
                        new SQLiteParameter("@ruleID", id.ToString()));

                    SiteCategoryClassifier siteCategories = new SiteCategoryClassifier();
                    GetPolicyEntities(policyData, siteCategories);
                    // Runs after GetPolicyEntities and uses the same classifier instance for both
                    // standard and flex categories.
                    GetOverrideRules(policyData, siteCategories);
                }
            }
            catch (System.Data.SQLite.SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to retrieve PolicyData for Web Filtering Policy with ID {0}. {1}", id, ex);
                throw;
            }

            return policyData;
        }

        // Previous, non-flex rules are represented by rows in tb_WebFilteringPoliciesCategories 
        // with priority 0 and 1: 0 standing for 'high priority/category excluded' and 1 standing for 'Any' wildcard.
        // These rows must be retrieved into policyData.EntityPolicyList. The other categories should be retrieved 
        // from the SiteCategoryClassifier. In order to keep a uniform set of categories into the EntityPolicyList,
        // the Category record taken from SiteCategoryClassifier will take precedence, and the policy from the database
        // will be overwriten. If a new category is added to the classifier database and a new definition is issued,
        // the category will be initialized with Action = Deny and Priority = -1.
        //
        // For flex rules, the entries in tb_WebFilteringPoliciesCategories have priority >= 2.
        // These entries are retrieved and stored in policyData.OverrideEntityPolicyList.
        //
        // A rule is flex if OverrideEntitiePolicyList contains at least 1 entry or EntitiePolicyList contains 
        // entries with priority = -1.
        private void GetPolicyEntities(WebFilteringPolicyData policyData, SiteCategoryClassifier classifier)
        {
            // get the list of categories from Database for the given policy
            IList<WebFilteringPolicyEntity> entitiesList = ConfigurationDbHelper.ReadData<WebFilteringPolicyEntity>(
                    dataReader => new WebFilteringPolicyEntity()
                    {
                        PolicyAction = ConversionMethods.ToWebFilteringPolicyAction(dataReader.GetInt32("action")),
                        Value = new Category() { Name = dataReader["category"].ToString() },
                        Priority = dataReader.GetInt32("priority")
                    },
                    "select category, action, priority from tb_WebFilteringPoliciesCategories where lower(parent_id)='" + policyData.ID + "' and priority <= 1");

            // the 'All' category should be has the value 'Unavailable',
            // which is the name of the only 'undefined' category in the classifier data
            WebFilteringPolicyEntity entityAny = entitiesList.First(entity => entity.Value.Name == AnyCategoryNameInDb);
            // The classifier names its only undefined category "Unavailable" while the database
            // stores the wildcard as "any", so the renamed entity is what lets the merge loop
            // below match it by name. First throws if the policy has no "any" row with priority 0
            // or 1, so every stored policy must carry one.
            entityAny.Value.Name = AnyCategoryNameInXML;

            // Merge the categories from the classifier with the categories and policies retrieved from the database
            // If the name is not the 'any' category and exists on the database, use the retrieved action and priority,
            // otherwise, the category will be set with 'Deny' and -1 (not-specified).
            IList<WebFilteringPolicyEntity> mergedEntitiesList = new List<WebFilteringPolicyEntity>();
            // Output order follows the classifier's types and categories. Stored rows whose names
            // the classifier no longer lists are dropped from the result.
            foreach (CategoryType typeAux in classifier.GetCategoryTypes())
            {
                foreach (Category categoryAux in typeAux.Categories)
                {
                    // The match ignores case, because names from the classifier and from the
                    // database may differ only in case. Classifier categories with no stored row
                    // get Deny and -1, so the resulting list always mirrors the classifier's
                    // categories, not the database rows.
                    WebFilteringPolicyEntity dbEntity = entitiesList.FirstOrDefault(cat => cat.Value.Name.Equals(categoryAux.Name, StringComparison.InvariantCultureIgnoreCase));
                    if (dbEntity != null)
                    {
                        WebFilteringPolicyEntity helpWebFilteringEntity = new WebFilteringPolicyEntity()
                        {
                            PolicyAction = dbEntity.PolicyAction,
                            Priority = dbEntity.Priority,
                            Value = new Category()
                            {
                                ID = categoryAux.ID,
                                Name = categoryAux.Name,
                                Type = new CategoryType()
                                {
                                    ID = categoryAux.Type.ID,
                                    Name = categoryAux.Type.Name,
                                    Categories = null
                                }
                            }
                        };

                        mergedEntitiesList.Add(helpWebFilteringEntity);
                    }
                    else
                    {
                        // entity not found in the database, must be initialized with respective priority
                        WebFilteringPolicyEntity unclassifiedEntity = new WebFilteringPolicyEntity()
                        {
                            PolicyAction = WebFilteringPolicyAction.Block,
                            Priority = -1, // not-specified
                            Value = new Category()
                            {
                                ID = categoryAux.ID,
                                Name = categoryAux.Name,
                                Type = new CategoryType()
                                {
                                    ID = categoryAux.Type.ID,
                                    Name = categoryAux.Type.Name,
                                    Categories = null
                                }
                            }
                        };

                        mergedEntitiesList.Add(unclassifiedEntity);
                    }
                }
            }

            policyData.EntityPolicyList = mergedEntitiesList.ToList();
        }

        private void GetOverrideRules(WebFilteringPolicyData policyData, SiteCategoryClassifier classifier)
        {
            // import flex rules from the database
            List<WebFilteringOverrideEntityPolicy> overrideEntitiePolicyList = new List<WebFilteringOverrideEntityPolicy>();
            WebFilteringOverrideEntityPolicy dbEntity = null;
            string[] categoriesSeparator = new string[] { " AND " };
            // get the list of N>=2 categories from Database for the given policy
            IList<OverrideEntityPolicyData> overrideEntitiesList = ConfigurationDbHelper.ReadData<OverrideEntityPolicyData>(
                    dataReader => new OverrideEntityPolicyData()
                    {
                        Categories = dataReader["category"].ToString().Split(categoriesSeparator, StringSplitOptions.RemoveEmptyEntries),
                        Action = dataReader.GetInt32("action"),
                        Priority = dataReader.GetInt32("priority")
                        
                    },
                    "select category, action, priority from tb_WebFilteringPoliciesCategories where lower(parent_id)='" + policyData.ID + "' and priority > 1");

            // Resolve each stored category name against the classifier
            List<Category> helpCategories;
            Category databaseCategory;
            foreach (OverrideEntityPolicyData aux in overrideEntitiesList)
            {
                dbEntity = new WebFilteringOverrideEntityPolicy()
                {
                    PolicyAction = ConversionMethods.ToWebFilteringPolicyAction(aux.Action),
                    Priority = aux.Priority
                };

                // 1. Resolve categories.
                helpCategories = new List<Category>();
                foreach (string catAux in aux.Categories)
                {
                    // Each name is resolved through the classifier, so the override rule carries
                    // the classifier's ID and type, with the nested type's Categories left null.
                    databaseCategory = classifier.GetCategoryByName(catAux);
                    helpCategories.Add(new Category()
                        {
                            ID = databaseCategory.ID,
                            Name = databaseCategory.Name,
                            Type = new CategoryType()
                            {
                                ID = databaseCategory.Type.ID,
                                Name = databaseCategory.Type.Name,
                                Categories = null
                            }
                        });
                }
                dbEntity.Categories = helpCategories;

                // 2. add to the list
                overrideEntitiePolicyList.Add(dbEntity);
            }

            policyData.OverrideEntityPolicyList = overrideEntitiePolicyList;
        }

        public bool RemovePolicy(Guid id)
        {
            SQLiteConnection connection = null;
            SQLiteTransaction transaction = null;

            try
            {
                connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                connection.Open();
                // All four deletes share one serializable transaction, so a failure partway rolls
                // back to the full policy. The child rows are removed before the base row.
                transaction = connection.BeginTransaction(IsolationLevel.Serializable);

                RemovePolicyIncludedSites(id, connection, transaction);
                RemovePolicyExcludedSites(id, connection, transaction);
                // Removes standard, wildcard and flex category rows together, since all of them
                // live in the same table keyed by parent_id.
                RemoveCategories(id, connection, transaction);
                RemoveBasePolicyData(id, connection, transaction);

                transaction.Commit();
            }
            catch (System.Data.SQLite.SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to remove Web Filtering Policy with ID {0}. {1}", id, ex);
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

        private void RemovePolicyIncludedSites(Guid policyID, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // delete the data from the web filtering table which disallows specific urls
            string sqlCommand = "delete from scrule_denied where lower(ruleID)=@ruleID";
            using (SQLiteCommand command = new SQLiteCommand(sqlCommand, connection, transaction))
            {
                command.Parameters.AddWithValue("@ruleID", policyID.ToString());

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                command.ExecuteNonQuery();
            }
        }

        private void RemovePolicyExcludedSites(Guid policyID, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // delete the data from the web filtering table which allows specific urls
            string sqlCommand = "delete from scrule_allowed where lower(ruleID)=@ruleID";
            using (SQLiteCommand command = new SQLiteCommand(sqlCommand, connection, transaction))
            {
                command.Parameters.AddWithValue("@ruleID", policyID.ToString());

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                command.ExecuteNonQuery();
            }
        }

        private void RemoveCategories(Guid policyID, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // delete the category rules of this policy
            string sqlCommand = "delete from tb_WebFilteringPoliciesCategories where lower(parent_id)=@parent_id";
            using (SQLiteCommand command = new SQLiteCommand(sqlCommand, connection, transaction))
            {
                command.Parameters.AddWithValue("@parent_id", policyID.ToString());

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                command.ExecuteNonQuery();
            }
        }

        public bool UpdatePolicyData(WebFilteringPolicyData policy)
        {
            SQLiteConnection connection = null;
            SQLiteTransaction transaction = null;

            try
            {
                connection = new SQLiteConnection(ConfigurationDbHelper.ConnectionString);
                connection.Open();
                transaction = connection.BeginTransaction(IsolationLevel.Serializable);

                // Each step below runs in this transaction. A SQLiteException rolls back every
                // step and is rethrown, so the method returns true only after a commit.
                UpdateBasePolicyData(policy, connection, transaction);

                UpdatePolicyScheduleAndReputationIndex(policy, connection, transaction);

                UpdatePolicyCategories(policy, connection, transaction);

                UpdatePolicyIncludedSites(policy, connection, transaction);

                UpdatePolicyExcludedSites(policy, connection, transaction);

                transaction.Commit();
            }
            catch (System.Data.SQLite.SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update Web Filtering Policy with ID {0}. {1}", policy.ID, ex);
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

        private void UpdatePolicyCategories(WebFilteringPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // delete existing categories (name, action, priority) for this policy in the database
            RemoveCategories(policy.ID, connection, transaction);

           // re-insert into database with updated priority values.
            // 1. The policies derived from the UI are combined into priority 1 - where name=any
            // 2. The exception list is set to priority 0
            foreach (WebFilteringPolicyEntity aux in policy.EntityPolicyList)
            {
                // Reassigns priorities on the caller's own entities: Deny becomes 0 (an exception,
                // highest priority) and every other action becomes 1. The loop below refines this,
                // so the two passes must stay in this order.
                if (aux.PolicyAction == WebFilteringPolicyAction.Block)
                {
                    // exceptions are set on priority 0 - highest priority
                    aux.Priority = 0;
                }
                else
                {
                    // everything else will be combined under the 'any' - 'Unavailable'
                    aux.Priority = 1;
                }
            }

            // re-calculate priority against 'any' - categories sharing the action of 'any'
            // receive priority -1
            WebFilteringPolicyEntity helpEntity = policy.EntityPolicyList.First(e => e.Value.Name == AnyCategoryNameInXML);
            // Categories that share the wildcard's action add nothing beyond it and are stored as
            // -1 (not-specified). Example: "any" is Allow, category X is Allow and Y is Deny, so X
            // gets -1 and Y keeps 0. The wildcard is skipped here, so it keeps 0 or 1 from the
            // first pass.
            foreach (WebFilteringPolicyEntity aux in policy.EntityPolicyList.Where(e => e.Value.Name != AnyCategoryNameInXML))
            {
                if (aux.PolicyAction == helpEntity.PolicyAction)
                {
                    aux.Priority = -1;
                }
            }

            // db still uses 'any'
            helpEntity.Value.Name = AnyCategoryNameInDb;

            string sqlCommand;
            foreach (WebFilteringPolicyEntity searchEntity in policy.EntityPolicyList)
            {
                sqlCommand =
                    "insert into tb_WebFilteringPoliciesCategories (parent_id, category, action, priority) \r\n" +
                    "                    values (@parent_id, @category, @action, @priority)";
                using (SQLiteCommand command = new SQLiteCommand(sqlCommand, connection, transaction))
                {
                    command.Parameters.AddWithValue("@parent_id", policy.ID.ToString());
                    command.Parameters.AddWithValue("@category", searchEntity.Value.Name);
                    command.Parameters.AddWithValue("@action", ConversionMethods.ToWebFilteringPolicyAction(searchEntity.PolicyAction));
                    command.Parameters.AddWithValue("@priority", searchEntity.Priority);

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                    command.ExecuteNonQuery();
                }
            }

            // Optional. Flex rules will have priority >= 2.
            // Combine every category list into a single ' AND '-separated string
            // and calculate priority based on the index
            List<WebFilteringOverrideEntityPolicy> overridePolicyList = policy.OverrideEntityPolicyList.ToList<WebFilteringOverrideEntityPolicy>();
            for (int i = 0; i < overridePolicyList.Count; i++)
            {
                sqlCommand =
                    "insert into tb_WebFilteringPoliciesCategories (parent_id, category, action, priority) \r\n" +
                    "                    values (@parent_id, @category, @action, @priority)";
                using (SQLiteCommand command = new SQLiteCommand(sqlCommand, connection, transaction))
                {
                    // Combines the list into a string separated by ' AND '
                    string catCombinedStr = string.Empty;
                    string sep = " AND ";
                    foreach (Category catAux in overridePolicyList[i].Categories)
                    {
                        catCombinedStr += catAux.Name + sep;
                    }
                    
                    // Strips the trailing separator, so ["A", "B"] becomes "A AND B". An empty
                    // category list leaves an empty string, which reads back as no categories
                    // because the read splits with RemoveEmptyEntries.
                    if (catCombinedStr.EndsWith(sep)) 
                    {
                        catCombinedStr = catCombinedStr.Remove(catCombinedStr.Length - sep.Length, sep.Length);
                    }

                    command.Parameters.AddWithValue("@parent_id", policy.ID.ToString());
                    command.Parameters.AddWithValue("@category", catCombinedStr);
                    command.Parameters.AddWithValue("@action", ConversionMethods.ToWebFilteringPolicyAction(overridePolicyList[i].PolicyAction));
                    // Flex priorities follow list order, starting above the reserved values 0 and
                    // 1. Three override rules are stored as 2, 3 and 4, which is the "priority >
                    // 1" range that GetOverrideRules reads back.
                    command.Parameters.AddWithValue("@priority", i + 2); // starts on zero

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                    command.ExecuteNonQuery();
                }
            }
        }

        private void UpdatePolicyIncludedSites(WebFilteringPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // delete already existing db entries for this policy (only included web sites)
            RemovePolicyIncludedSites(policy.ID, connection, transaction);

            // re-insert all new entries into db
            string sqlCommand;
            foreach (var site in policy.IncludedWebsites)
            {
                sqlCommand = "insert into scrule_denied (ruleID, url) values (@ruleID, @url)";
                using (SQLiteCommand command = new SQLiteCommand(sqlCommand, connection, transaction))
                {
                    command.Parameters.AddWithValue("@ruleID", policy.ID.ToString());
                    command.Parameters.AddWithValue("@url", site);

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                    command.ExecuteNonQuery();
                }
            }
        }

        private void UpdatePolicyExcludedSites(WebFilteringPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // delete already existing db entries for this policy (only excluded web sites)
            RemovePolicyExcludedSites(policy.ID, connection, transaction);

            // re-insert all new entries into db
            string sqlCommand;
            foreach (var site in policy.ExcludedWebsites)
            {
                sqlCommand = "insert into scrule_allowed (ruleID, url) values (@ruleID, @url)";
                using (SQLiteCommand command = new SQLiteCommand(sqlCommand, connection, transaction))
                {
                    command.Parameters.AddWithValue("@ruleID", policy.ID.ToString());
                    command.Parameters.AddWithValue("@url", site);

                    SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                    command.ExecuteNonQuery();
                }
            }
        }

        private void UpdatePolicyScheduleAndReputationIndex(WebFilteringPolicyData policy, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            // update all data (except included and excluded websites)
            string sqlCommand = "update tb_WebFilteringPolicies set rule_schedule = @schedule, \r\n" +
                "                reputation_enabled = @reputation_enabled, reputation_index = @reputation_index where lower(id) = @id";
            using (SQLiteCommand command = new SQLiteCommand(sqlCommand, connection, transaction))
            {
                command.Parameters.AddWithValue("@schedule", policy.Schedule);
                // Written as bool.ToString text ("True" or "False"), which the case-insensitive
                // read in GetPolicyData accepts.
                command.Parameters.AddWithValue("@reputation_enabled", policy.WebGradeReputation.EnableBlocking.ToString());
                command.Parameters.AddWithValue("@reputation_index", policy.WebGradeReputation.ThresholdIndex);
                command.Parameters.AddWithValue("@id", policy.ID.ToString());

                SQLiteDbHelper.LogCommandInfo("ExecuteNonQuery ", command);
                command.ExecuteNonQuery();
            }
        }

        // sub-class to call ReadData on
        private class OverrideEntityPolicyData
        {
            public string[] Categories { get; set; }

            public int Action { get; set; }

            public int Priority { get; set; }
        }
    }
}
