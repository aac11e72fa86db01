/*
 * Builds the fallback remote rule: enabled, Default behavior, named from resources, with an Allow
 * final action and no executable actions set. Each call returns a new object.
 */
using System;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
    public class DefaultRemoteRuleCreator : DefaultRuleFactory<RemoteRule>
    {
        public RemoteRule CreateDefaultRule()
        {
            RemoteRule rule = new RemoteRule()
                            {
                                RuleInfo = new RuleInfo()
                                               {
                                                   Id = new Guid("F1D7A4EB-8147-49DA-9581-F24CD059236F"),
                                                   Behavior = RuleBehavior.Default,
                                                   Name = ConfigManager.Properties.Resources.DefaultRuleName,
                                                   IsEnabled = true,
                                                   Priority = int.MaxValue
                                               },
                                Action = FinalAction.Allow,
                            };

            return rule;
        }
    }
}
