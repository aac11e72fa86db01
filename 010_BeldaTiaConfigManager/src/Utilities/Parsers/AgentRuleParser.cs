/*
 * Turns one remote filtering policy into up to six agent policies: allowed, blocked and warned
 * categories, blocked reputation, and allowed and blocked sites. Parse validates the source first,
 * then builds each kind through a method that starts from a shared base made by ParseCommonData
 * and adds its own filter and action. A method returns null when the source has nothing for its
 * kind. Once all kinds exist, fixed offsets are subtracted from their priorities so they keep a
 * set order inside the priority slot of the source policy. User entries become user or group
 * targets, and their SIDs come from the function given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager.Utilities.Parsers
{
    public sealed class AgentRuleParser
    {
        /// <summary>
        /// Highest base priority; each policy order step moves the base down by one slot of
        /// agentRulesSlotCapacity values.
        /// </summary>
        private const short maxAgentRules = 30000;
        /// <summary>
        /// Ten values per order step leave room for the offsets 0 to 5 applied in
        /// SetAgentPoliciesPriorities without reaching the next order's slot.
        /// </summary>
        private const short agentRulesSlotCapacity = 10;

        #region Non-voilatile fields

        /// <summary>
        /// Maps a user entity value to a SID; a blank or whitespace result is stored as a null Sid.
        /// </summary>
        private Func<string, string> sIdProjector;

        #endregion

        /// <summary>
        /// The projector is stored as given and called once for each user entity whenever a policy
        /// is built.
        /// </summary>
        public AgentRuleParser(Func<string, string> sIdProjectorFunc)
        {
            sIdProjector = sIdProjectorFunc;
        }

        public AgentRuleData Parse(RemoteFilteringPolicyData policy)
        {
            // Runs before any parsing, because the parse methods read Name, Users and
            // EntityPolicyList without checking them again.
            ValidateRemotePolicy(policy);

            var agentRule = new AgentRuleData
            {
                AllowedCategories = ParseAllowedCategories(policy),
                BlockedCategories = ParseBlockedCategories(policy),
                WarnedCategories = ParseWarnedCategories(policy),
                BlockedReputation = ParseBlockedReputation(policy),
                AllowedSites = ParseAllowedSites(policy),
                BlockedSites = ParseBlockedSites(policy)
            };

            // Must run after every kind is built, since it lowers the base priority that
            // ParseCommonData set on each one.
            SetAgentPoliciesPriorities(agentRule);

            return agentRule;
        }

        #region Parsing methods

        /// <summary>
        /// Sets policies priorities following the
        /// order expected by the policy algorithm.
        /// </summary>
        /// <param name="agentRule">Agent rule that contains all policies.</param>
        void SetAgentPoliciesPriorities(AgentRuleData agentRule)
        {
            // Example: Order 3 gives base 30000 - 3*10 = 29970, so allowed sites 29965, blocked
            // sites 29966, reputation 29967, blocked categories 29968, warned 29969, and allowed
            // categories keeps 29970.
            if (agentRule.AllowedSites != null)
                agentRule.AllowedSites.Priority -= 5;
            if (agentRule.BlockedSites != null)
                agentRule.BlockedSites.Priority -= 4;
            if (agentRule.BlockedReputation != null)
                agentRule.BlockedReputation.Priority -= 3;
            if (agentRule.BlockedCategories != null)
                agentRule.BlockedCategories.Priority -= 2;
            if (agentRule.WarnedCategories != null)
                agentRule.WarnedCategories.Priority -= 1;
        }

        /// <summary>
        /// Validates remote filtering policy.
        /// </summary>
        /// <param name="policy">Remote filter policy data.</param>
        void ValidateRemotePolicy(RemoteFilteringPolicyData policy)
        {
            // These checks throw AgentRuleParserException, so callers can tell validation failures
            // apart from other errors.
            if (policy == null)
                throw new AgentRuleParserException("Source policy cannot be empty.");

            if (string.IsNullOrWhiteSpace(policy.Name))
                throw new AgentRuleParserException("Source policy name cannot be empty.");

            // Users are required only when the policy has no ID; with an ID, an empty user list is
            // accepted and AppliesTo is left null.
            if (policy.ID == Guid.Empty)
                if (policy.Users.IsNullOrEmpty())
                    throw new AgentRuleParserException("Source policy users list cannot be empty.");

            // An empty list fails here even when the policy has only websites or a reputation
            // setting.
            if (policy.EntityPolicyList.IsNullOrEmpty())
                throw new AgentRuleParserException("Source policy categories list cannot be empty.");
        }

        /// <summary>
        /// Parses allowed categories from remote policy.
        /// </summary>
        /// <param name="policy">Instance of policy that containts all categories.</param>
        /// <returns>Instance of <see cref="AgentPolicy"/> .</returns>
        AgentPolicy ParseAllowedCategories(RemoteFilteringPolicyData policy)
        {
            return ParseCategories(policy, RemoteFilteringPolicyAction.Allow);
        }

        /// <summary>
        /// <see cref="ParseAllowedCategories"/>
        /// </summary>
        AgentPolicy ParseBlockedCategories(RemoteFilteringPolicyData policy)
        {
            return ParseCategories(policy, RemoteFilteringPolicyAction.Block);
        }

        /// <summary>
        /// <see cref="ParseAllowedCategories"/>
        /// </summary> 
        AgentPolicy ParseWarnedCategories(RemoteFilteringPolicyData policy)
        {
            return ParseCategories(policy, RemoteFilteringPolicyAction.Warn);
        }

        /// <summary>
        /// Parses allowed sites from remote policy.
        /// </summary>
        /// <param name="policy">Instance of policy that containts all allowed sites.</param>
        /// <returns>Instance of <see cref="AgentPolicy"/> .</returns>
        AgentPolicy ParseAllowedSites(RemoteFilteringPolicyData policy)
        {
            return ParseSites(policy, RemoteFilteringPolicyAction.Allow);
        }

        /// <summary>
        /// <see cref="ParseAllowedSites"/>
        /// </summary>
        AgentPolicy ParseBlockedSites(RemoteFilteringPolicyData policy)
        {
            return ParseSites(policy, RemoteFilteringPolicyAction.Block);
        }

        /// <summary>
        /// Parses blocked reputation from remote policy.
        /// </summary>
        /// <param name="policy">Instance of policy that containts reputation.</param>
        /// <returns>Instance of <see cref="AgentPolicy"/> .</returns>
        AgentPolicy ParseBlockedReputation(RemoteFilteringPolicyData policy)
        {
            // Reputation blocking is included only when the source enables it.
            if (!policy.WebGradeReputation.EnableBlocking)
                return null;

            var basePolicy = ParseCommonData(policy);

            // Example: ThresholdIndex 2 gives Value 3, so the condition matches reputations bigger
            // than 3.
            var categoryCondition = new ReputationCondition
            {
                Operator = ReputationOperator.BiggerThan,
                Value = (ushort)(policy.WebGradeReputation.ThresholdIndex + 1)
            };

            // Reputation goes on the top-level request filter, not in OrFilter, which may already
            // hold a schedule entry.
            basePolicy.Filter.RequestFilter.Reputations = new List<ReputationCondition> { categoryCondition };
            
            // Reputation rules always block and never allow or warn.
            basePolicy.Actions.Action = new RuleActionBlock();

            return basePolicy;
        }

        /// <summary>
        /// Parses an allowed, blocked or warned category.
        /// </summary>
        /// <param name="policy">Instance of categories policy.</param>
        /// <param name="action">Allow, Block or Warn.</param>
        AgentPolicy ParseCategories(RemoteFilteringPolicyData policy, RemoteFilteringPolicyAction action)
        {
            // Check if there is no rule with the action
            if (policy.EntityPolicyList.All(c => c.PolicyAction != action))
                return null;

            // At least one entity has this action here, so the category list added below is never
            // empty.
            var basePolicy = ParseCommonData(policy);

            // Creates a filter with each type of category
            if (action == RemoteFilteringPolicyAction.Block)
                basePolicy.Filter.RequestFilter.OrFilter.Add(new RequestFilter { Categories = ParseCategoryCondition(policy.EntityPolicyList, c => c.PolicyAction == action) });
            else if (action == RemoteFilteringPolicyAction.Warn || action == RemoteFilteringPolicyAction.Allow)
                basePolicy.Filter.RequestFilter.OrFilter.Add(new RequestFilter { Categories = ParseCategoryCondition(policy.EntityPolicyList, c => c.PolicyAction == action) });

            // Defines the action that will be taken
            basePolicy.Actions.Action = GetRuleAction(action);

            return basePolicy;
        }

        /// <summary>
        /// Parses an allowed or blocked site.
        /// </summary>
        /// <param name="policy">Instance of categories policy.</param>
        /// <param name="action">Allow or Block.</param>
        AgentPolicy ParseSites(RemoteFilteringPolicyData policy, RemoteFilteringPolicyAction action)
        {
            // Allow reads ExcludedWebsites and any other action reads IncludedWebsites, so an
            // excluded site becomes an allow rule.
            var sites = action == RemoteFilteringPolicyAction.Allow
                ? policy.ExcludedWebsites
                : policy.IncludedWebsites;

            // No sites for this action means no rule, and Parse leaves the matching property null.
            if (sites.IsNullOrEmpty())
                return null;

            var basePolicy = ParseCommonData(policy);

            // All sites go into the AndFilter of one RequestFilter, added after any schedule
            // entry.
            basePolicy.Filter.RequestFilter.OrFilter.Add(ParseSitesCondition(sites));

            basePolicy.Actions.Action = GetRuleAction(action);

            return basePolicy;
        }

        /// <summary>
        /// Builds the fields shared by every kind of agent policy; each call returns a new object,
        /// so kinds never share filters or actions.
        /// </summary>
        AgentPolicy ParseCommonData(RemoteFilteringPolicyData policy)
        {
            // When the source ID is empty, each call makes a new GUID, so the agent policies from
            // one source get different IDs.
            var basePolicy = new AgentPolicy
            {
                ID = policy.ID == Guid.Empty ? Guid.NewGuid() : policy.ID,
                Name = policy.Name,
                Enabled = policy.IsActive,
                Type = RuleType.Url.ToString(),
                Priority = (uint)((maxAgentRules - (policy.Order * agentRulesSlotCapacity))),
                Actions = new Actions
                {
                    Log = new RuleActionLog()
                },
                Filter = new Filter
                {
                    RequestFilter = new RequestFilter
                    {
                        AppliesTo = ParseAppliesFilter(policy.Users),
                        OrFilter = new List<RequestFilter>()
                    }
                }
            };

            // The schedule is parsed again for each agent policy built from the same source.
            var scheduleCondition = AgentRuleScheduleParser.ParseSchedule(policy.Schedule);

            // A schedule adds its conditions as an AndFilter entry in OrFilter; with no schedule,
            // OrFilter starts empty.
            if (!scheduleCondition.IsNullOrEmpty())
                basePolicy.Filter.RequestFilter.OrFilter.Add(new RequestFilter { AndFilter = scheduleCondition });

            return basePolicy;
        }

        RequestFilter ParseSitesCondition(IEnumerable<string> sites)
        {
            // Each site string goes through AgentRuleSiteParser.ParseSite, in input order.
            return new RequestFilter
            {
                AndFilter = sites.Select(AgentRuleSiteParser.ParseSite).ToList()
            };
        }

        List<AppliesToCondition> ParseAppliesFilter(IEnumerable<UserEntity> users)
        {
            // With no users, AppliesTo stays null instead of an empty list.
            if (users.IsNullOrEmpty())
                return null;

            // All users and groups go into the Include list of a single condition.
            return new List<AppliesToCondition> { 
                new AppliesToCondition {
                    Include = users.Select(ParseUserGroupType).ToList()
                }
            };
        }

        UserGroupType ParseUserGroupType(UserEntity userEntity)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Parsing user group type={0}, value={1}", Enum.GetName(typeof(UserEntityType), userEntity.EntityType), userEntity.Value);

            // Only the Group type becomes a group target; every other entity type becomes a user
            // target.
            var type = userEntity.EntityType != Common.Data.UserEntityType.Group
                ? (UserGroupType)new AppliesToTypeUser()
                : (UserGroupType)new AppliesToTypeGroup();

            type.Value = userEntity.Value;

            // Called for each entity every time a policy is built, so one source can resolve the
            // same value several times.
            var sid = sIdProjector(userEntity.Value);

            type.Sid = String.IsNullOrWhiteSpace(sid) ? null : sid;

            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Parsing user group done, SID = '{0}'",
                                                                                    String.IsNullOrWhiteSpace(type.Sid) ? "NULL" : type.Sid);
            return type;
        }

        List<CategoryCondition> ParseCategoryCondition(IEnumerable<RemoteFilteringPolicyEntity> entityPolicyList, Func<RemoteFilteringPolicyEntity, bool> predicate)
        {
            // Keeps only entities matching the predicate and casts each BcValue to ushort for the
            // condition value.
            return entityPolicyList
                .Where(predicate)
                .Select(c => new CategoryCondition { Value = (ushort)c.Value.BcValue })
                .ToList();
        }

        /// <summary>
        /// Makes a new action object on each call, so no two policies share one.
        /// </summary>
        RuleAction GetRuleAction(RemoteFilteringPolicyAction action)
        {
            switch (action)
            {
                case RemoteFilteringPolicyAction.Allow: return new RuleActionAllow();
                case RemoteFilteringPolicyAction.Block: return new RuleActionBlock();
                case RemoteFilteringPolicyAction.Warn: return new RuleActionWarn();
                // Unknown actions throw a plain Exception, not AgentRuleParserException.
                default: throw new Exception("Invalid remote filtering policy action!");
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds the output of Parse; a null property means the source produced no rule of that kind.
    /// </summary>
    public sealed class AgentRuleData
    {
        public AgentPolicy AllowedCategories { get; set; }
        public AgentPolicy BlockedCategories { get; set; }
        public AgentPolicy WarnedCategories { get; set; }
        public AgentPolicy BlockedReputation { get; set; }
        public AgentPolicy AllowedSites { get; set; }
        public AgentPolicy BlockedSites { get; set; }
    }

    /// <summary>
    /// Thrown by ValidateRemotePolicy when the source policy is missing required data.
    /// </summary>
    public sealed class AgentRuleParserException : Exception
    {
        public AgentRuleParserException() { }

        public AgentRuleParserException(string message) : base(message) { }
    }
}
