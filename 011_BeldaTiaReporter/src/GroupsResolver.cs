/*
 * Merges the members of named groups with a list of individual user names into one list that has
 * no duplicates when case is ignored. Members come from the imported INetwork and are cached by
 * lower-cased group name for the lifetime of the resolver. The constructor composes parts through
 * CatalogManager to fill NetworkData, so construction must succeed before CombineUsersAndGroups
 * can use it. A composition failure is logged as a warning and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;

namespace BeldaTia.Reporter
{
    public class GroupsResolver
    {
        /// <summary>
        /// Keys are lower-cased group names, so "Admins" and "admins" share one entry.
        /// </summary>
        private Dictionary<string, List<string>> cachedGroups;

        [Import]
        public INetwork NetworkData { get; set; }

        public GroupsResolver()
        {
            cachedGroups = new Dictionary<string, List<string>>();

            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception exc)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize GroupsResolver: {0}", exc);
                throw;
            }
        }

        public List<string> CombineUsersAndGroups(IList<string> groups, IList<string> users, ref bool problemsOccurred)
        {
            List<string> userList = new List<string>();
            List<string> innerUserList = null;

            if (groups != null)
            {
                foreach (string group in groups)
                {
                    if (this.cachedGroups.ContainsKey(group.ToLower()))
                    {
                        // Only names not yet collected are kept, so the first occurrence wins:
                        // groups A={x,y} and B={Y,z} yield x,y,z.
                        innerUserList = this.cachedGroups[group.ToLower()].Where(username => !userList.Contains(username, StringComparer.OrdinalIgnoreCase)).ToList();
                    }
                    else
                    {
                        innerUserList = GetUsersFromGroup(group, ref problemsOccurred).Where(username => !userList.Contains(username, StringComparer.OrdinalIgnoreCase)).ToList();
                    }

                    if (innerUserList != null && innerUserList.Count() > 0)
                    {
                        userList.AddRange(innerUserList);
                    }
                }
            }

            if (users != null)
            {
                // Direct users are appended after all group members, skipping names already
                // collected regardless of case.
                userList.AddRange(users.Where(username => !userList.Contains(username, StringComparer.OrdinalIgnoreCase)).ToList());
            }

            // An empty result is returned as null, not as an empty list, so callers must check for
            // null.
            if (userList.Count == 0) return null;

            return userList;
        }

        #region Private methods

        /// <summary>
        /// Loads a group's members as entity names and caches them, storing even an empty list so
        /// that group is not queried again.
        /// </summary>
        private List<string> GetUsersFromGroup(string group, ref bool problemsOccurred)
        {
            List<string> users = new List<string>();
            
            IList<NetworkEntityData> entities = NetworkData.LoadUsersInGroup(group, ref problemsOccurred).ToList();
            if (entities != null && entities.Count > 0)
            {
                foreach (NetworkEntityData entity in entities)
                {
                    users.Add(entity.Name);
                }
            }

            if (!this.cachedGroups.ContainsKey(group.ToLower()))
            {
                this.cachedGroups.Add(group.ToLower(), users);
            }

            return users;
        }

        #endregion
    }
}
