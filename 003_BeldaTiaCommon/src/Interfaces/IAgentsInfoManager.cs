/*
 * Contract for agent records: load and save the whole set, update one record, and page through
 * filtered, sorted records. A count under the same filter gives the total for paging.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
	public interface IAgentsInfoManager
	{
		void LoadAgentsInfo();
		void SaveAgentsInfo();
		void UpdateAgentInfo(AgentInfo agentInfo);
		IEnumerable<AgentInfo> GetAgentsInfo(AgentInfoColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo);
		int GetAgentsInfoCount(AgentInfoColumnFilter columnFilter);
	}
}
