/*
 * Builds the rules that block anonymous logons: one Block rule aimed at the anonymous logon group
 * when the BlockAnonymousLogon app setting parses as true, and an empty list otherwise.
 */
using System.Collections.Generic;
using System.Configuration;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
    public class BlockAnonymousLogonRuleBuilder : IAnonymousLogonBlockBuilder
    {
        public IEnumerable<Rule> BuildRules()
        {
            var rules = new List<Rule>();

            var filter = new List<SourceFilter>
            {
                new GroupFilter()
                {
                    Name = "NT AUTHORITY\\ANONYMOUS LOGON",
                    Sid = "S-1-5-7"
                }
            };

            // bool.Parse accepts only "true" or "false", ignoring case and surrounding whitespace;
            // a missing key gives null and throws ArgumentNullException, and any other text throws
            // FormatException.
            var blockAnonymousLogon = ConfigurationManager.AppSettings["BlockAnonymousLogon"];
            if (bool.Parse(blockAnonymousLogon))
            {
                // The Id is a fixed GUID, so every call yields a rule with the same identity, and
                // Source gets its own copy of the filter list.
                rules.Add(new Rule()
                {
                    RuleInfo = new RuleInfo()
                    {
                        Behavior = RuleBehavior.AllowDefinedActions,
                        Id = new System.Guid("d24b9fd1-37da-44ae-9581-23f8e386f1e3"),
                        IsEnabled = true,
                    
                        Name = "Block anonymous logon",
                        Priority = 1
                    },

                    Action = FinalAction.Block,
                    Source = new List<SourceFilter>(filter),
                    Actions = new List<ExecutableAction>()
                        {
                            new BlockAnonymousLogonAction()
                        }

                });
            }
            return rules;
        }

    }
}
