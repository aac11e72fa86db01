/*
 * Stores remote rules for the agent in Data\RemoteRules.xml under the application path, as a
 * shared part exported under the "Remote Policies" contract; Store and Load both delegate to one
 * serializer.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using System.ComponentModel.Composition;
using System.IO;

namespace BeldaTia.ConfigManager
{
    [Export("Remote Policies", typeof(AgentRulesStore))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    class RemoteRulesStore : AgentRulesStore
    {
        IGenericRulesSerializer<RemoteRule> rulesSerializer;
        public string Path { get { return System.IO.Path.Combine(new GeneralSettings().GetApplicationPath(), "Data", "RemoteRules.xml"); } }

        public RemoteRulesStore()
        {
            // The serializer keeps the path computed here; each later read of Path builds the path
            // again on its own.
            rulesSerializer = new GenericRulesSerializer<RemoteRule>(Path, new DefaultRemoteRuleCreator());
        }

        public void Store(IEnumerable<RemoteRule> policies)
        {
            rulesSerializer.UpdateRulesList(policies);
        }

        public IEnumerable<RemoteRule> Load()
        {
            return rulesSerializer.GetRulesList();
        }
    }
}
