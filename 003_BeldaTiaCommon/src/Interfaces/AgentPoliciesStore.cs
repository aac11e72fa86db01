/*
 * Stores agent policies and exposes the raw remote filtering policy version and data.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface AgentPoliciesStore
    {
        void Store(AgentPolicies policies);
        RemoteFilteringPolicyVersionAndData GetRawData();
    }
}
