/*
 * Keeps an in-memory table of agent records keyed by agent ID, filled from AgentsInfoData.xml at
 * construction and written back only when SaveAgentsInfo is called. Each record is flagged
 * Outdated whenever its version or build differs from the server's, both on load and on update.
 * Queries take a snapshot of copied records under the lock, then filter by column values, sort by
 * one column and cut out a page; the count method applies the same filters without sorting or
 * paging. One lock object guards the dictionary for updates, saving and snapshots.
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

namespace BeldaTia.ConfigManager.Agents
{
    /// <summary>
    /// Class for Agent's info and various manipulations with it.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IAgentsInfoManager))]
    public class AgentsInfoManager : IAgentsInfoManager
    {
        /// <summary>
        /// Parsed with int.Parse in the constructor, so a non-numeric product version or build
        /// number throws and the manager is not created.
        /// </summary>
        private int serverProductVersion;
        private int serverBuildNumber;

        // Since agentInfo is Class type and because we copy references to it in GetAgentsInfo method,
        // we can't modify its properties out of this class. If we need to do that, we'll have to clone it first.
        public Dictionary<string, AgentInfo> agentsInfo = new Dictionary<string, AgentInfo>();
        /// <summary>
        /// Guards agentsInfo in UpdateAgentInfo, SaveAgentsInfo and GetAllAgentsInfoCopy.
        /// </summary>
        private object agentsInfoLock = new object();

        private ISerializer<List<AgentInfo>> agentsInfoSerializer;
        private string agentsInfoDataFile;

        [ImportingConstructor]
        public AgentsInfoManager(IGeneralSettings generalSettings)
            :this(generalSettings, new DataContractSerializerUtility<List<AgentInfo>>())
        {
        }

        /// <summary>
        /// The version, build and data file path are set before LoadAgentsInfo runs, since loading
        /// reads that file and compares each record against them.
        /// </summary>
        public AgentsInfoManager(IGeneralSettings generalSettings, ISerializer<List<AgentInfo>> serializer)
        {
            var applicationInfo = generalSettings.GetApplicationInfo();
            serverProductVersion = int.Parse(applicationInfo.ProductVersion);
            serverBuildNumber = int.Parse(applicationInfo.BuildNumber);
            agentsInfoSerializer = serializer;
            agentsInfoDataFile = Path.Combine(applicationInfo.ApplicationPath, "Data", "AgentsInfoData.xml");
            // The agents saved (or imported by the settings importer) are known from the start.
            LoadAgentsInfo();
        }

        #region IAgentsInfoManager implementation

        public void LoadAgentsInfo()
        {
            // A null deserialization result is treated as an empty list, so loading then adds
            // nothing.
            List<AgentInfo> agentsInfoList = agentsInfoSerializer.Deserialize(agentsInfoDataFile) ?? new List<AgentInfo>();
            agentsInfoList.ForEach(agentInfo =>
            {
                // Any mismatch counts, older or newer: server version 5 build 120 against an agent
                // at 5 build 118 gives true. Records already in the dictionary are kept, a record
                // with the same ID replaces the earlier one, and among duplicate IDs in the file
                // the last one wins.
                agentInfo.Outdated = serverProductVersion != agentInfo.Version || serverBuildNumber != agentInfo.Build;
                agentsInfo[agentInfo.ID] = agentInfo;
            });
        }

        public void SaveAgentsInfo()
        {
            // Serializes the values while holding the lock.
            lock (agentsInfoLock)
            {
                // The values are copied into a list inside the lock, so the written file reflects
                // a single consistent state of the table.
                agentsInfoSerializer.Serialize(agentsInfo.Values.ToList(), agentsInfoDataFile);
            }
        }

        public void UpdateAgentInfo(AgentInfo agentInfo)
        {
            lock (agentsInfoLock)
            {
                agentsInfo.Remove(agentInfo.IP);
                agentInfo.Outdated = serverProductVersion != agentInfo.Version || serverBuildNumber != agentInfo.Build;
                // Adds the record or replaces the one with the same ID; the caller's object itself
                // is stored, so later changes to it show up in the table.
                agentsInfo[agentInfo.ID] = agentInfo;
            }
        }

        public IEnumerable<AgentInfo> GetAgentsInfo(AgentInfoColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo)
        {
            // Filtering and sorting work on copies, so the lock is held only while copying and
            // callers never receive the stored objects.
            var agentsInfoCopies = GetAllAgentsInfoCopy();

            var agentsInfoFiltered = ApplyColumnFiltering(columnFilter, agentsInfoCopies);
            var filteredAndSortedAgentsInfo = SortAgentsInfo(agentsInfoFiltered, sortInfo);

            if (pageInfo != null)
            {
                // StartRecord is 1-based: StartRecord 11 with RecordCount 10 skips 10 records and
                // returns records 11 to 20. A null pageInfo returns every filtered record.
                filteredAndSortedAgentsInfo =  filteredAndSortedAgentsInfo.Skip(pageInfo.StartRecord - 1)
                    .Take(pageInfo.RecordCount);
            }
            // Materializing here runs the deferred filters, sort and paging once and returns a
            // list that no longer depends on the snapshot.
            return filteredAndSortedAgentsInfo.ToList();
        }

        /// <summary>
        /// Method which implements AgentInfo column filtering.
        /// </summary>
        /// <param name="columnFilter"> Column filtering info.</param>
        /// <param name="agentsInfo"> An IEnumerable of AgentsInfo objects to filter.</param>
        /// <returns> An IEnumerable of AgentsInfo objects which fit the column filtering.</returns>
        private IEnumerable<AgentInfo> ApplyColumnFiltering(AgentInfoColumnFilter columnFilter, IEnumerable<AgentInfo> agentsInfo)
        {
            // Filters combine with AND; a null filter, empty strings and null values leave the
            // input unfiltered on that column.
            IEnumerable<AgentInfo> result = agentsInfo;

            if (columnFilter != null)
            {
                if (!String.IsNullOrEmpty(columnFilter.ID))
                {
                    result = result.Where(a => a.ID == columnFilter.ID);
                }
                if (!String.IsNullOrEmpty(columnFilter.IP))
                {
                    result = result.Where(a => a.IP == columnFilter.IP);
                }
                if (columnFilter.LastRequest != null)
                {
                    // LastRequest has to match exactly, not by range.
                    result = result.Where(a => a.LastRequest == columnFilter.LastRequest.Value);
                }
                if (columnFilter.Version != null)
                {
                    result = result.Where(a => a.Version == columnFilter.Version.Value);
                }
                if (columnFilter.Build != null)
                {
                    result = result.Where(a => a.Build == columnFilter.Build.Value);
                }
                if (!String.IsNullOrEmpty(columnFilter.IPNameFilter))
                {
                    result = result.Where(a => a.IP.Contains(columnFilter.IPNameFilter));
                }
            }
            return result;
        }

        /// <summary>
        /// Sorts AgentInfo objects according to the given SortInfo object.
        /// </summary>
        /// <param name="agentsInfo"></param>
        /// <param name="sortInfo"></param>
        /// <returns></returns>
        private IEnumerable<AgentInfo> SortAgentsInfo(IEnumerable<AgentInfo> agentsInfo, SortInfo sortInfo)
        {
            // With a null sortInfo the records keep the snapshot's dictionary order.
            if (sortInfo != null)
            {
                switch (sortInfo.SortColumn)
                {
                    case SortColumns.ID:
                        agentsInfo = SortByDirection(
                            agentsInfo,
                            sortInfo.SortDirection,
                            fi => fi.ID
                            );
                        break;
                    case SortColumns.IP:
                        agentsInfo = SortByDirection(
                            agentsInfo,
                            sortInfo.SortDirection,
                            fi => fi.IP
                            );
                        break;
                    case SortColumns.LastRequest:
                        agentsInfo = SortByDirection(
                            agentsInfo,
                            sortInfo.SortDirection,
                            fi => fi.LastRequest
                            );
                        break;
                    case SortColumns.Version:
                        // Version ties are broken by Build, so ascending puts 5/118 before 5/120.
                        agentsInfo = SortByDirection(
                            agentsInfo,
                            sortInfo.SortDirection,
                            fi => fi.Version,
                            fi => fi.Build
                            );
                        break;
                    default:
                        // Because the switch runs as soon as GetAgentsInfo is called, an unknown
                        // column throws there, not when the results are enumerated.
                        throw new ArgumentOutOfRangeException("Invalid AgentsInfo SortColumn value - " + sortInfo.SortColumn);
                }
            }
            return agentsInfo;
        }

        /// <summary>
        /// Sorts by one key and optionally by a second one; the second key follows the same
        /// direction as the first.
        /// </summary>
        private IOrderedEnumerable<TSource> SortByDirection<TSource, TKey>(
            IEnumerable<TSource> filterItems,
            SortOrder sortDirection,
            Func<TSource, TKey> keySelector,
            Func<TSource, TKey> subsequentKeySelector = null)
        {
            IOrderedEnumerable<TSource> result = null;
            switch (sortDirection)
            {
                case SortOrder.SortAscending:
                    result = filterItems.OrderBy(keySelector);
                    if (subsequentKeySelector != null)
                    {
                        result = result.ThenBy(subsequentKeySelector);
                    }
                    break;
                // SortDefault sorts exactly like SortAscending.
                case SortOrder.SortDefault:
                    result = filterItems.OrderBy(keySelector);
                    if (subsequentKeySelector != null)
                    {
                        result = result.ThenBy(subsequentKeySelector);
                    }
                    break;
                case SortOrder.SortDescending:
                    result = filterItems.OrderByDescending(keySelector);
                    if (subsequentKeySelector != null)
                    {
                        result = result.ThenByDescending(subsequentKeySelector);
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Invalid FilterItem SortDirection value - " + sortDirection);
            }
            return result;
        }

        /// <summary>
        /// Uses the same filtering as GetAgentsInfo, so the count is the total number of records
        /// that paging selects from.
        /// </summary>
        public int GetAgentsInfoCount(AgentInfoColumnFilter columnFilter)
        {
            var agentsInfoCopies = GetAllAgentsInfoCopy();
            var filteredAndSortedAgentsInfo = ApplyColumnFiltering(columnFilter, agentsInfoCopies);
            return filteredAndSortedAgentsInfo.Count();
        }

        private List<AgentInfo> GetAllAgentsInfoCopy()
        {
            List<AgentInfo> result = new List<AgentInfo>();
            lock (agentsInfoLock)
            {
                foreach (AgentInfo info in agentsInfo.Values)
                {
                    // Copies only these six properties; any other member of AgentInfo keeps its
                    // default value in the copy.
                    result.Add(new AgentInfo
                    {
                        ID = info.ID,
                        IP = info.IP,
                        LastRequest = info.LastRequest,
                        Version = info.Version,
                        Build = info.Build,
                        Outdated = info.Outdated
                    });
                }
            }
            return result;
        }

        #endregion

    }
}
