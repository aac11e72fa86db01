/*
 * Assembles the fixed rule set that FilterConfigurationChannel.SetRules places between the
 * license-excepted rule and the caller's rules. It has an internal allow rule for the
 * approval-request path and internal allow rules for loop-back and for a list of whitelisted
 * destinations. It then adds safe-search rules from the injected store and anonymous-logon block
 * rules from the injected builder. Both collaborators come from the constructor and are queried
 * again on every read of Rules, so each read reflects their current output. The hard-coded rules
 * come from iterator methods, so new Rule objects are created whenever they are enumerated.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
    class DefaultRules
    {

        private ISafeSearchStore safeSearchStore;
        private IAnonymousLogonBlockBuilder anonymousLogonBlockBuilder;

        public DefaultRules(ISafeSearchStore safeSearchStore, IAnonymousLogonBlockBuilder anonymousLogonBlockBuilder)
        {
            this.safeSearchStore = safeSearchStore;
            this.anonymousLogonBlockBuilder = anonymousLogonBlockBuilder;
        }

        /// <summary>
        /// Not cached: every get runs Build, which calls GetSafeSearchRules and BuildRules again
        /// and yields new Rule instances, so two reads return distinct objects.
        /// </summary>
        public IEnumerable<Rule> Rules
        {
            get { return Build(); }
        }
        
        private IEnumerable<Rule> Build()
        {
            // The sources go to the centralizer in a fixed sequence: approval rule, whitelist
            // rules, safe-search rules, then anonymous-logon rules. The result is whatever its
            // RulesList holds after the four Add calls.
            RulesCentralizer c = new RulesCentralizer();
            c.Add(BuildInternalUnblockAccessRule());
            c.Add(BuildInternalWhiteListRules());
            c.Add(safeSearchStore.GetSafeSearchRules());
            c.Add(anonymousLogonBlockBuilder.BuildRules());
            return c.RulesList;
        }

        private IEnumerable<Rule> BuildInternalUnblockAccessRule()
        {
            // Allows URLs matching the path pattern below and attaches a UrlApprovalRequestAction.
            // The same path pattern is also listed among the whitelisted destinations further
            // down.
            yield return new Rule
            {
                RuleInfo = new RuleInfo
                {
                    Behavior = RuleBehavior.INTERNAL,
                    Id = new Guid("7a9df0c1-c574-424a-b2b5-60c9d2686f09"),
                    IsEnabled = true,
                    Name = "alert url approval request",
                    Priority = 0
                },
                Action = FinalAction.Allow,
                Destination = new List<DestinationFilter>
                {
                    new UrlDestinationFilter
                    {
                        Name = "*/9a5ad141-5482-4dda-b2ea-1684d05bba5e",
                        IsExcluded = false
                    }
                },
                Actions = new List<ExecutableAction> { 
                    new UrlApprovalRequestAction() 
                }
            };
        }

        private IEnumerable<Rule> BuildInternalWhiteListRules()
        {
            // Uses a Source filter rather than a Destination filter, so it keys on where the
            // request comes from. Only the single IPv4 loop-back address is listed, not a range.
            yield return new Rule
            {
                RuleInfo = new RuleInfo
                {
                    Behavior = RuleBehavior.INTERNAL,
                    Id = new Guid("48811b6c-b2c1-484c-8f90-3ac6c14293fd"),
                    IsEnabled = true,
                    Name = "allays allow loop-back",
                    Priority = 0
                },
                Action = FinalAction.Allow,
                Source = new List<SourceFilter>
                {
                    new IPAddressFilter
                    {
                        AddressOrRange = "127.0.0.1"
                    }
                }
            };

            // Has priority 1, while the loop-back and approval rules use 0; how priorities are
            // compared is left to whatever consumes these rules.
            yield return new Rule
            {
                RuleInfo = new RuleInfo
                {
                    Behavior = RuleBehavior.INTERNAL,
                    Id = new Guid("3bedf845-1698-4788-85c8-6bad2c2858ab"),
                    IsEnabled = true,
                    Name = "internal whited listed destinations",
                    Priority = 1
                },
                Action = FinalAction.Allow,
                Destination = new List<DestinationFilter>
                {
                    new UrlDestinationFilter
                    {
                        Name = "*.filtervendor.example",
                        IsExcluded = false
                    },
                    new UrlDestinationFilter
                    {
                        Name = "1.1.1.1",
                        IsExcluded = false
                    },
                    new UrlDestinationFilter
                    {
                        Name = "monitor.isa",
                        IsExcluded = false
                    },
                    new UrlDestinationFilter
                    {
                        Name = "*.uservoice.com",
                        IsExcluded = false
                    },
                    
                    new UrlDestinationFilter
                    {
                        Name = "*wistia.com",
                        IsExcluded = false
                    },
                    new UrlDestinationFilter
                    {
                        Name = "wistia.com/*",
                        IsExcluded = false
                    },
                    
                    new UrlDestinationFilter
                    {
                        Name = "*browsehappy.com",
                        IsExcluded = false
                    },
                    new UrlDestinationFilter
                    {
                        Name = "browsehappy.com/*",
                        IsExcluded = false
                    },

                    new UrlDestinationFilter
                    {
                        Name = "fonts.googleapis.com/*",
                        IsExcluded = false
                    },
                    new UrlDestinationFilter
                    {
                        Name = "fonts.gstatic.com/*",
                        IsExcluded = false
                    },
                    new UrlDestinationFilter
                    {
                        Name = "*/9a5ad141-5482-4dda-b2ea-1684d05bba5e",
                        IsExcluded = false
                    },
                    new UrlDestinationFilter
                    {
                        Name = "*/23796cc6-c331-401d-8a27-146dad5d194f",
                        IsExcluded = false
                    },
                }
            };
        }
    }
}
