/*
 * Builds the fallback filtering rule: enabled, Default behavior, named from resources, with an
 * Allow final action and one log action. Each call returns a new Rule, so one caller's changes
 * don't reach another's.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
    public class DefaultFilterRuleCreator: DefaultRuleFactory<Rule>
    {
        public Rule CreateDefaultRule()
        {
            Rule rule = new Rule()
                            {
                                RuleInfo = new RuleInfo()
                                               {
                                                   Id = new Guid("3A36D601-BE4D-4BEC-890C-64D53553F661"),
                                                   Behavior = RuleBehavior.Default,
                                                   Name = ConfigManager.Properties.Resources.DefaultRuleName,
                                                   IsEnabled = true,
                                                   Priority = int.MaxValue
                                               },
                                Action = FinalAction.Allow,
                                Actions = new List<ExecutableAction>()
                                              {
                                                  new LogAction()
                                                      {
                                                          // The single log action is set not to log the full
                                                          // URL.
                                                          LogFullUrl = false
                                                      }
                                              }
                            };

            return rule;
        }
    }
}
