/*
 * Exposes agent information as a service by passing each request to the imported agents info
 * manager inside an activity trace scope; any failure is logged as a warning, which the Log source
 * emits at its default level, and then rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.ServiceModel;

namespace BeldaTia.Core
{
    [ErrorBehavior(typeof(ErrorHandler))]
    public class AgentsInfoService : IAgentsInfoService
    {
        [Import]
        public IAgentsInfoManager AgentsInfo { get; set; }

        /// <summary>
        /// Composition through the shared catalog fills the [Import] property; if it fails, the
        /// error is logged and rethrown, so no instance with an unset AgentsInfo is returned.
        /// </summary>
        public AgentsInfoService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(new object[] { this });
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize AgentsInfoService {0}", e);
                throw;
            }
        }

        public IEnumerable<AgentInfo> GetAgentsInfo(AgentInfoColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo)
        {
            using (new ActivityTracerScope(Log.Trace, "Read AgentInfo"))
            {
                try
                {
                    return AgentsInfo.GetAgentsInfo(columnFilter, pageInfo, sortInfo);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read AgentInfo {0}", e);
                    // A bare throw hands the caller the original exception and stack trace after
                    // the warning is logged.
                    throw;
                }
            }
        }

        /// <summary>
        /// Takes only the column filter, with no page or sort info, and returns the manager's count
        /// as is.
        /// </summary>
        public int GetAgentsInfoCount(AgentInfoColumnFilter columnFilter)
        {
            using (new ActivityTracerScope(Log.Trace, "Read AgentInfo Count"))
            {
                try
                {
                    return AgentsInfo.GetAgentsInfoCount(columnFilter);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read AgentInfo count {0}", e);
                    throw;
                }
            }
        }
    }
}
