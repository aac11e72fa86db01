/*
 * Declares saving an AgentPolicies object and reading one back, with no storage location named.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager.Interfaces
{
    public interface IAgentPoliciesSerializer
    {
        void SerializeAgentPolicies(AgentPolicies agentPolicies);

        AgentPolicies DeserializeAgentPolicies();
    }
}
