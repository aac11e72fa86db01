/*
 * Saves and loads AgentPolicies as XML in Data\RemoteFilteringPolicies.xml under the application
 * path, and both methods build the same path.
 */
using System.IO;
using BeldaTia.ConfigManager.Interfaces;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager.Utilities
{
    class AgentPoliciesSerializer : IAgentPoliciesSerializer
    {
        private GeneralSettings generalSettings;

        public AgentPoliciesSerializer()
        {
            generalSettings = new GeneralSettings();
        }

        /// <summary>
        /// Implemented explicitly, so both methods are reachable only through an
        /// IAgentPoliciesSerializer reference.
        /// </summary>
        void IAgentPoliciesSerializer.SerializeAgentPolicies(AgentPolicies agentPolicies)
        {
            string path = Path.Combine(generalSettings.GetApplicationPath(), @"Data\RemoteFilteringPolicies.xml");
            XmlExtensions.Serialize(agentPolicies).Save(path);
        }

        AgentPolicies IAgentPoliciesSerializer.DeserializeAgentPolicies()
        {
            // The path is read from generalSettings on every call rather than cached.
            string path = Path.Combine(generalSettings.GetApplicationPath(), @"Data\RemoteFilteringPolicies.xml");
            return XmlExtensions.Deserialize(new AgentPolicies(), path);
        }
    }
}
