using System.Collections.Generic;
using System.ServiceModel;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    /// <summary>
	/// Interface definition for IAgentsInfoService
	/// </summary>
	[ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]    
	public interface IAgentsInfoService
	{
        /// <summary>
        /// Get filtered agents info
        /// </summary>
        /// <param name="columnFilter">The column filter search criteria such as log category type, agents name</param>
        /// <param name="pageInfo">Page info with the starting and ending positions</param>
        /// <param name="sortInfo">The sort columns and ordering</param>
        /// <returns>List<AgentInfo></returns>
        [OperationContract]
        IEnumerable<AgentInfo> GetAgentsInfo(AgentInfoColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo);

        /// <summary>
        /// Get filtered agents info count
        /// </summary>
        /// <param name="columnFilter"></param>
        /// <returns></returns>
        [OperationContract]
        int GetAgentsInfoCount(AgentInfoColumnFilter columnFilter);
    }
}
