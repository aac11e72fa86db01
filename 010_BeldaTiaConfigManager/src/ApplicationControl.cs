/*
 * Keeps the ordered list of application control policies in memory and saves it to an XML file. A
 * lazily loaded, lock-guarded property reads the list on first access and writes the whole list
 * back on every assignment. Each public change therefore builds a new list and assigns it, rather
 * than editing the cached one. Callers can read summaries, look up a policy by ID, add or replace,
 * reorder and remove policies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager
{
    public class ApplicationControl
    {
        /// <summary>
        /// Guards the load and the save of policiesList; each call to the getter or the setter
        /// holds it only for its own step.
        /// </summary>
        private readonly object policiesListSyncObject = new object();
        private ApplicationPoliciesList policiesList;
        private ISerializer<ApplicationPoliciesList> serializer;
        /// <summary>
        /// Stays empty under the serializer-injecting constructor; the other constructor points it
        /// at the Data folder under the application path.
        /// </summary>
        private string applicationControlPoliciesPath = string.Empty;

        private ApplicationPoliciesList PoliciesList
        {
            get
            {
                lock(this.policiesListSyncObject)
                {
                    if (this.policiesList == null)
                    {
                        // An empty path is still passed to the serializer; only a set path whose
                        // file is missing falls back to a new empty list.
                        if (string.IsNullOrEmpty(this.applicationControlPoliciesPath) || File.Exists(this.applicationControlPoliciesPath))
                        {
                            this.policiesList = this.serializer.Deserialize(this.applicationControlPoliciesPath);
                        }
                        else
                        {
                            this.policiesList = new ApplicationPoliciesList();
                            this.policiesList.List = new List<ApplicationPolicy>();
                        }
                    }

                    return this.policiesList;
                }

            }
            set
            {
                lock (this.policiesListSyncObject)
                {
                    this.policiesList = value;
                    // Every assignment writes the full list to disk, so each change is saved at
                    // once.
                    this.serializer.Serialize(this.policiesList, this.applicationControlPoliciesPath);
                }
            }
        }

        public ApplicationControl(IGeneralSettings generalSettings)
        {
            this.serializer = new DataContractSerializerUtility<ApplicationPoliciesList>();
            this.GetPoliciesPath(generalSettings);
        }

        public ApplicationControl(ISerializer<ApplicationPoliciesList> newSerializer)
        {
            this.serializer = newSerializer;
            this.applicationControlPoliciesPath = "";
        }

        public IEnumerable<PolicySettingsInformation> GetPolicies()
        {
            // Deferred over the list object held at call time. Later changes replace that object,
            // so they don't show in a sequence already returned.
            return this.PoliciesList.List.Select(ap => new PolicySettingsInformation()
                {
                    ID = ap.ID,
                    IsActive = ap.IsActive,
                    IsDefault = ap.IsDefault,
                    Name = ap.Name,
                    Users = ap.Users
                });
        }

        public bool AddOrUpdateApplicationControlPolicy(ApplicationPolicy policy)
        {
            ApplicationPoliciesList newPoliciesList = new ApplicationPoliciesList();
            // Works on a copy, so the cached list stays untouched until the new one is assigned
            // and saved.
            List<ApplicationPolicy> newList = new List<ApplicationPolicy>(this.PoliciesList.List);

            var oldPolicy = this.PoliciesList.List.FirstOrDefault((p) => p.ID == policy.ID);
            // An existing ID is replaced at its old position, while a new policy goes to the
            // front: adding D to [A, B, C] gives [D, A, B, C].
            if (oldPolicy != null)
            {
                int oldPolicyIndex = newList.FindIndex(p => p.ID == policy.ID);
                newList[oldPolicyIndex] = policy;
            }
            else
            {
                newList.Insert(0, policy);
            }

            newPoliciesList.List = newList;
            this.PoliciesList = newPoliciesList;

            return true;
        }

        public ApplicationPolicy GetApplicationControlPolicy(Guid id)
        {
            // Null when no policy has the ID.
            return this.PoliciesList.List.FirstOrDefault((p) => p.ID == id);
        }

        public bool ReoderPolicies(IEnumerable<PolicySettingsInformation> reoderedPolicies)
        {
            List<ApplicationPolicy> newList = new List<ApplicationPolicy>();

            // Duplicate IDs in the stored list would make ToDictionary throw ArgumentException.
            Dictionary<Guid, ApplicationPolicy> policyList = this.PoliciesList.List.ToDictionary(x => x.ID, x => x);
            // The result follows the caller's order and keeps only the listed policies: [C, A]
            // over a stored [A, B, C] drops B. An ID that isn't stored throws KeyNotFoundException
            // before anything is saved.
            foreach (var p in reoderedPolicies)
            {
                newList.Add(policyList[p.ID]);
            }

            this.PoliciesList = new ApplicationPoliciesList()
            {
                List = newList
            };

            return true;
        }

        public bool RemovePolicy(Guid id)
        {
            // False when nothing matched, though the filtered list is still assigned and written.
            bool result = this.PoliciesList.List.FirstOrDefault((r) => r.ID == id) != null;
            this.PoliciesList = new ApplicationPoliciesList
            {
                List = new List<ApplicationPolicy>(this.PoliciesList.List.Where((p) => p.ID != id))
            };

            return result;
        }

        public ApplicationPoliciesList GetApplicationPoliciesList()
        {
            return this.PoliciesList;
        }

        private string GetPoliciesPath(IGeneralSettings generalSettings)
        {
            if (string.IsNullOrEmpty(this.applicationControlPoliciesPath))
            {
                string applicationPath = generalSettings.GetApplicationInfo().ApplicationPath;
                // An application path of C:\App gives C:\App\Data\applicationcontrolpolicies.xml.
                this.applicationControlPoliciesPath = Path.Combine(applicationPath, @"Data", @"applicationcontrolpolicies.xml");
            }

            return this.applicationControlPoliciesPath;
        }
    }
}
