/*
 * Keeps the remote filtering policies in memory and persists them as a gzip data-contract file. On
 * every change it also regenerates the agent policy set from the whole policy list. The
 * constructor composes imports, loads both stores and caches all site categories. Each public
 * mutation runs under a static lock in three steps: change the list, call SavePolicies to rebuild
 * the agent rules and write both stores, then increment the RemoteFilteringFileVersion config
 * counter. Readers of GetRemoteFilteringPolicyVersionAndData can compare that counter to detect a
 * change. The lock is static but the policy list belongs to each instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;
using BeldaTia.ConfigManager.Interfaces;
using BeldaTia.ConfigManager.Utilities;
using BeldaTia.ConfigManager.Utilities.Parsers;
using Category = BeldaTia.Common.Data.Category;

namespace BeldaTia.ConfigManager
{
    public class RemoteFilteringPolicies : PoliciesBase
    {
        /// <summary>
        /// Filled by ComposeParts in the constructor and used by GetDomainUserSID.
        /// </summary>
        [Import]
        private INetwork network;

        /// <summary>
        /// Static, so mutations from every instance are serialized. They share the same files and
        /// the same version counter.
        /// </summary>
        private static readonly object syncObject = new object();
        private string AgentRulesFilePath
        {
            get
            {
                // Whether this file exists decides if GetAgentRules deserializes, and its bytes
                // are what GetRemoteFilteringPolicyVersionAndData returns.
                return Path.Combine(new GeneralSettings().GetApplicationPath(), @"Data\RemoteFilteringPolicies.xml");
            }
        }

        private string RemotePoliciesFilePath
        {
            get
            {
                return Path.Combine(new GeneralSettings().GetApplicationPath(), "Data", "RemoteFilteringPoliciesData.gz");
            }
        }

        private AgentRuleParser agentRuleParser;
        private IAgentPoliciesSerializer agentRulesSerializer;
        private AgentPolicies agentRules;
        private ISerializer<List<RemoteFilteringPolicyData>> remotePoliciesSerializer;
        private List<RemoteFilteringPolicyData> remoteFilteringPolicies;
        private List<Category> classifiedCategories;

        public RemoteFilteringPolicies()
        {
            // Composes imports first so that network is set before the parser can call back into
            // GetDomainUserSID.
            CatalogManager.Instance.ComposeParts(this);

            agentRuleParser = new AgentRuleParser(GetDomainUserSID);
                
            agentRulesSerializer = new AgentPoliciesSerializer();
            remotePoliciesSerializer = new GZipDataContractSerializerUtility<List<RemoteFilteringPolicyData>>();

            remoteFilteringPolicies = GetRemoteFilteringPolicies();
            agentRules = GetAgentRules();

            // Flattened across all category types so TransformCategories can look up any category
            // by ID.
            classifiedCategories = new SiteCategoryClassifier().GetCategoryTypes().SelectMany(c => c.Categories).ToList();
        }

        public IEnumerable<PolicySettingsInformation> GetPolicies()
        {
            lock (syncObject)
            {
                // Projects into a new list under the lock, so the caller enumerates a snapshot
                // rather than the live list.
                return remoteFilteringPolicies.Select(GetInformationForRemote).ToList();
            }
        }

        public bool RemovePolicy(Guid id)
        {
            lock (syncObject)
            {
                // An unknown id leaves the list unchanged, but the files are still rewritten, the
                // version is still bumped and true is returned.
                remoteFilteringPolicies = remoteFilteringPolicies.Where(p => p.ID != id).ToList();
                SavePolicies();
                IncrementRemoteFilteringPolicyVersion();
            }

            return true;
        }

        public bool SetPolicyState(Guid id, bool flag)
        {
            lock (syncObject)
            {
                // The policy objects are changed in place; ToList forces the lambda to run. An
                // unknown id still triggers a save and a version bump.
                remoteFilteringPolicies = remoteFilteringPolicies.Select(p =>
                {
                    if (p.ID == id)
                    {
                        p.IsActive = flag;
                    }

                    return p;
                }).ToList();

                SavePolicies();
                IncrementRemoteFilteringPolicyVersion();
            }

            return true;
        }

        public bool ReorderPolicies(IEnumerable<PolicySettingsInformation> list)
        {
            lock (syncObject)
            {
                // Policies not present in list keep their old Order, and orders are not
                // renumbered. For example, moving A to 2 while unlisted B already has 2 leaves
                // both at 2.
                remoteFilteringPolicies = remoteFilteringPolicies.Select(p =>
                {
                    var item = list.FirstOrDefault(i => i.ID == p.ID);
                    if (item != null)
                    {
                        p.Order = item.Order;
                    }

                    return p;
                }).ToList();

                SavePolicies();
                IncrementRemoteFilteringPolicyVersion();
            }

            return true;
        }

        public RemoteFilteringPolicyData GetPolicyData(Guid id)
        {
            lock (syncObject)
            {
                // Returns the cached object itself, not a copy.
                return remoteFilteringPolicies.FirstOrDefault(p => p.ID == id);
            }
        }

        public bool UpdatePolicyData(RemoteFilteringPolicyData policy)
        {
            lock (syncObject)
            {
                // A matching ID replaces the stored policy and keeps its Order. Otherwise the
                // incoming ID is overwritten with a fresh Guid and the policy is appended at the
                // end of the order.
                var existingPolicy = remoteFilteringPolicies.FirstOrDefault(p => p.ID == policy.ID);
                if (existingPolicy != null)
                {
                    remoteFilteringPolicies.Remove(existingPolicy);
                }
                else
                {
                    policy.ID = Guid.NewGuid();    
                }

                // For a new policy, existing orders 0, 1 and 4 give 5, and an empty list gives 0.
                policy.Order = GetPolicyOrder(existingPolicy);
                // TransformCategories is lazy, so ToList runs it here. First throws
                // InvalidOperationException when an entity's Value.ID matches no classified
                // category, and that happens before anything is saved.
                policy.EntityPolicyList = TransformCategories(policy.EntityPolicyList).ToList();
                
                remoteFilteringPolicies.Add(policy);

                SavePolicies();
                IncrementRemoteFilteringPolicyVersion();
            }

            return true;
        }

        private string GetDomainUserSID(string userName)
        {
            // Yields a SID only for a user that validates and is not local. Any other result gives
            // an empty string.
            NetworkEntityData user = network.ValidateUser(userName);

            return user != null && !user.IsLocal ? user.Sid : string.Empty;
        }

        private IEnumerable<RemoteFilteringPolicyEntity> TransformCategories(
            IEnumerable<RemoteFilteringPolicyEntity> categories)
        {
            return categories.Select(
                epl =>
                {
                    // Copies BcValue from the cached category onto the entity, mutating the entity
                    // in place.
                    epl.Value.BcValue = classifiedCategories.First(c => c.ID == epl.Value.ID).BcValue;
                    return epl;
                });
        }

        private int GetPolicyOrder(RemoteFilteringPolicyData policy)
        {
            if (policy != null)
            {
                return policy.Order;
            }

            if (!remoteFilteringPolicies.Any())
            {
                return 0;
            }

            return remoteFilteringPolicies.Max(p => p.Order) + 1;
        }

        private AgentPolicies GetAgentRules()
        {
            // With no agent rules file, the first save starts from an empty policy set.
            if (!File.Exists(AgentRulesFilePath))
            {
                return new AgentPolicies
                {
                    Policies = new List<AgentPolicy>()
                };
            }

            return agentRulesSerializer.DeserializeAgentPolicies();
        }

        private List<RemoteFilteringPolicyData> GetRemoteFilteringPolicies()
        {
            // With no data file, the list starts empty and the first save creates the file.
            if (!File.Exists(RemotePoliciesFilePath))
            {
                return new List<RemoteFilteringPolicyData>();
            }

            return remotePoliciesSerializer.Deserialize(RemotePoliciesFilePath);
        }

        /// <summary>
        /// Users are copied into new UserEntity objects, so callers do not hold the stored user
        /// list.
        /// </summary>
        private static PolicySettingsInformation GetInformationForRemote(RemoteFilteringPolicyData policy)
        {
            return new PolicySettingsInformation
                {
                    ID = policy.ID,
                    IsActive = policy.IsActive,
                    IsDefault = policy.IsDefault,
                    Name = policy.Name,
                    Order = policy.Order,
                    Users = policy.Users.Select(u =>
                        new UserEntity
                        {
                            EntityType = u.EntityType,
                            Value = u.Value
                        }).ToList()
                };
        }

        private void SavePolicies()
        {
            // The agent rules are rebuilt from the full current list before either store is
            // written, and the gzip data is written first.
            TransformRemoteFilteringPolicies(agentRules);
            remotePoliciesSerializer.Serialize(remoteFilteringPolicies, RemotePoliciesFilePath);
            agentRulesSerializer.SerializeAgentPolicies(agentRules);
        }

        private void TransformRemoteFilteringPolicies(AgentPolicies agentRules)
        {
            // The agent rules are replaced, not merged, so they are always derived entirely from
            // the current policy list.
            agentRules.Policies = new List<AgentPolicy>();
            foreach (var remoteFilteringPolicy in remoteFilteringPolicies)
            {
                var policies = TransformRemoteFilteringPolicy(remoteFilteringPolicy);
                agentRules.Policies.AddRange(policies);
            }
        }

        /// <summary>
        /// Each parsed policy contributes up to six agent policies, skipping nulls, in a fixed
        /// order. For example, a policy with only allowed sites and blocked categories yields
        /// [AllowedSites, BlockedCategories].
        /// </summary>
        private IEnumerable<AgentPolicy> TransformRemoteFilteringPolicy(RemoteFilteringPolicyData policy)
        {
            var result = agentRuleParser.Parse(policy);
            var agentRulesList = new List<AgentPolicy>();
            if (result.AllowedSites != null)
            {
                agentRulesList.Add(result.AllowedSites);
            }

            if (result.BlockedSites != null)
            {
                agentRulesList.Add(result.BlockedSites);
            }

            if (result.BlockedReputation != null)
            {
                agentRulesList.Add(result.BlockedReputation);
            }

            if (result.BlockedCategories != null)
            {
                agentRulesList.Add(result.BlockedCategories);
            }

            if (result.WarnedCategories != null)
            {
                agentRulesList.Add(result.WarnedCategories);
            }

            if (result.AllowedCategories != null)
            {
                agentRulesList.Add(result.AllowedCategories);
            }

            return agentRulesList;
        }

        public RemoteFilteringPolicyVersionAndData GetRemoteFilteringPolicyVersionAndData()
        {
            lock (syncObject)
            {
                // Taken under the lock so the file bytes and the version come from the same
                // completed mutation. ReadAllBytes throws if no file exists at AgentRulesFilePath.
                return new RemoteFilteringPolicyVersionAndData
                {
                    FileContent = File.ReadAllBytes(AgentRulesFilePath),
                    Version = ConfigHelper.GetItemLongValue("RemoteFilteringFileVersion")
                };
            }
        }

        /// <summary>
        /// The read and the write are separate steps, so this relies on being called inside the
        /// lock. For example, 7 is read and 8 is written.
        /// </summary>
        private void IncrementRemoteFilteringPolicyVersion()
        {
            var version = ConfigHelper.GetItemLongValue("RemoteFilteringFileVersion");
            ConfigHelper.SetItemLongValue("RemoteFilteringFileVersion", ++version);
        }
    }
}
