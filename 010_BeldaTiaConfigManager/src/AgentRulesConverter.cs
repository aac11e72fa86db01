using System.Collections.Generic;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// This class provides methods for:
    /// - converting Ui Rules into Xml Rules (filter slave aka "agent")
    /// - converting between lists of WebFilter Rules (UI) and PolicySettings (WebProxy)
    /// </summary>
    internal class AgentRulesConverter
    {
        /// <summary>
        /// Static, so the single set of action instances is shared by every converter and every
        /// policy.
        /// </summary>
        private static readonly AgentRulesActionConverter actionConverter = new AgentRulesActionConverter();
        private FilterFactory filterFactory;

        public AgentRulesConverter(FilterFactory filterFactory)
        {
            this.filterFactory = filterFactory;
        }

        /// <summary>
        /// Every rule contributes its converted policies in input order. An empty input gives an
        /// empty, non-null policy list.
        /// </summary>
        public AgentPolicies ConvertRules(IEnumerable<RemoteRule> input)
        {
            var agentPolicies = new AgentPolicies();
            agentPolicies.Policies = new List<AgentPolicy>();
            foreach (var rule in input)
            {
                agentPolicies.Policies.AddRange(ConvertRule(rule));
            }
            return agentPolicies;
        }
    
        /// <summary>
        /// Converts a UI Rule to a List of ProtectionPolicies for the PolicySettings
        /// </summary>
        /// <param name="input">The UI Rule to convert</param>
        /// <returns>A List of ProtectionPolicies</returns>
        public List<AgentPolicy> ConvertRule(RemoteRule input)
        {
            var result = new List<AgentPolicy>();
            var prp = new AgentPolicy();

            prp.Enabled = input.RuleInfo.IsEnabled;
            prp.ID = input.RuleInfo.Id;

            prp.Priority = (uint)input.RuleInfo.Priority;
            prp.Actions = ConvertActions(input.Action);
            prp.Filter = ConvertFilter(input);

            prp.Name = input.RuleInfo.Name;
            prp.Type = RuleType.Destination.ToString();
            result.Add(prp);
            return result;
        }

        private Actions ConvertActions(FinalAction input)
        {
            Actions result;
            result = new Actions {
                Log = new RuleActionLog(),
                Action = actionConverter.ConvertAction(input)};
            return result;
        }

        /// <summary>
        /// Every conversion gets a new Guid filter id, so the same rule converted twice produces
        /// different filter ids.
        /// </summary>
        private Filter ConvertFilter(RemoteRule input)
        {
            Filter result = null;
            ResponseFilter responseFilter = ConvertResponseRule(input);
            result = new Filter();
            result.Id = System.Guid.NewGuid().ToString();
            result.RequestFilter = filterFactory.CreateFilter(input).AsRemoteFilter();
            result.ResponseFilter = responseFilter;
            return result;
        }

        private ResponseFilter ConvertResponseRule(RemoteRule input)
        {
            ResponseFilter result = null; 
            return result;
        }
    }
}
