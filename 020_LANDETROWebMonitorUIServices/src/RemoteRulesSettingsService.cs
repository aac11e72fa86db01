/*
 * Translates between the UI's policy models and a remote rules settings service reached through a
 * generated service client. Every public method creates its own client, opens it, makes one or two
 * calls and closes it; on any exception the client is aborted and the exception is rethrown. Reads
 * convert the remote rule contracts into UnifiedPolicySettings, Policy or PolicySummary models
 * through the private mapping helpers below. Writes go the other way: AddOrUpdateUnifiedPolicy
 * builds a RemoteRule from the settings and a UnifiedPolicyDecoder, and the status, reorder and
 * delete methods pass ids or a modified rule back to the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel;
using LANDETRO.WebMonitor.UI.Common.Attributes;
using LANDETRO.WebMonitor.UI.Services.Converters;
using LANDETRO.WebMonitor.UI.Services.Models;
using LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings;

namespace LANDETRO.WebMonitor.UI.Services
{
    public class RemoteRulesSettingsService
    {
        /// <summary>
        /// Fetches one rule by id and maps it to the full settings model. The client is closed
        /// before the conversion runs, so a mapping error surfaces after the connection is already
        /// closed; the catch then calls Abort on the closed client.
        /// </summary>
        [Profile]
        public virtual UnifiedPolicySettings GetUnifiedPolicy(Guid policyID)
        {
            var client = new RemoteRulesSettingsServiceClient();

            try
            {
                client.Open();
                var rule = client.GetRuleById(policyID);
                client.Close();
                return this.ConvertRemoteRuleToPolicySettings(rule);
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Fetches every full rule in one call and converts each one eagerly into a list. Any
        /// conversion failure therefore happens inside the try, before the list is returned.
        /// </summary>
        [Profile]
        public virtual IEnumerable<UnifiedPolicySettings> GetAllUnifiedPolicy()
        {
            var client = new RemoteRulesSettingsServiceClient();
            var rulesSummary = new List<UnifiedPolicySettings>();

            try
            {
                client.Open();
                var rules = client.GetRules();
                client.Close();
                foreach (var remoteRule in rules)
                {
                    var unifiedPolicySettings = this.ConvertRemoteRuleToPolicySettings(remoteRule);
                    rulesSummary.Add(unifiedPolicySettings);
                }

                return rulesSummary;
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }


        /// <summary>
        /// Maps each lightweight rule info to a Policy, with Priority becoming Order. Select is
        /// lazy, so the mapping, including ConvertToRuleType, runs only when the caller enumerates
        /// the result. That is after this method has returned, so an ArgumentOutOfRangeException
        /// from an unmapped behavior reaches the caller outside this try block.
        /// </summary>
        [Profile]
        public virtual IEnumerable<Policy> GetRulesInfo()
        {
            var client = new RemoteRulesSettingsServiceClient();

            try
            {
                client.Open();
                var rulesInfo = client.GetRulesInfo();
                client.Close();

                return rulesInfo.Select(info => new Policy
                                                {
                                                    ID = info.Id, 
                                                    Description = info.Description, 
                                                    Enabled = info.IsEnabled, 
                                                    Name = info.Name, 
                                                    Order = info.Priority, 
                                                    RuleType = ConvertToRuleType(info.Behavior)
                                                });
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }


        /// <summary>
        /// Builds a complete RemoteRule from the UI settings and sends it to the service, which
        /// adds or replaces the rule. The id, name, description, priority, enabled flag and
        /// LastModified are copied as given. The destination, source and schedule filters come from
        /// the decoder.
        /// </summary>
        [Profile]
        public virtual void AddOrUpdateUnifiedPolicy(UnifiedPolicySettings policySettings)
        {
            var client = new RemoteRulesSettingsServiceClient();

            try
            {
                // The decoder and the rule are built before the client is opened. A conversion
                // failure, for example an unmapped RuleType or FilterAction, throws before any
                // connection is made.
                var decoder = new UnifiedPolicyDecoder(policySettings);

                var remoteRule = new RemoteRule
                {
                    RuleInfo = new RuleInfo
                    {
                        Id = policySettings.ID,
                        Behavior = ConvertToRuleBehaviour(policySettings.RuleType),
                        IsEnabled = policySettings.Enabled,
                        Name = policySettings.Name,
                        Description = policySettings.Description,
                        Priority = policySettings.Order,
                        LastModified = policySettings.LastModified
                    },
                    Destination = decoder.GenerateRemoteDestinationFilters(),
                    Source = decoder.GenerateRemoteSourceFilters(),
                    Schedules = decoder.GenerateRemoteScheduleFilters(),
                    Action = ConvertToFinalAction(policySettings.Action)
                };

                client.Open();
                client.AddOrUpdateRule(remoteRule);
                client.Close();
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }
        /// <summary>
        /// Performs a read-modify-write on a single open client. The stored rule is fetched, its
        /// enabled flag flipped and LastModified set to local time before the whole rule is written
        /// back. The other fields stay as the service returned them.
        /// </summary>
        [Profile]
        public virtual void UpdateUnifiedPolicyStatus(Guid policyID, bool enable)
        {
            var client = new RemoteRulesSettingsServiceClient();
            try
            {
                client.Open();
                var rule = client.GetRuleById(policyID);
                rule.RuleInfo.IsEnabled = enable;
                rule.RuleInfo.LastModified = DateTime.Now;
                client.AddOrUpdateRule(rule);
                client.Close();
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Sends the complete ordered list of ids to the service in one call.
        /// </summary>
        [Profile]
        public virtual void ReorderPolicies(List<Guid> policyIds)
        {
            var client = new RemoteRulesSettingsServiceClient();
            try
            {
                client.Open();
                client.ReorderRules(policyIds);
                client.Close();
            }
            catch (FaultException<RulesOutOfDateFault> faultException)
            {
                throw new RemoteRulesException(faultException);
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Returns true for the three built-in behaviors: Default, AlwaysAllow and AlwaysBlock.
        /// Regular, or any other value, returns false. A round trip to the service is needed
        /// because the behavior is read from the stored rule.
        /// </summary>
        [Profile]
        public virtual bool IsDefaultPolicy(Guid policyID)
        {
            var client = new RemoteRulesSettingsServiceClient();

            try
            {
                client.Open();
                var rule = client.GetRuleById(policyID);
                client.Close();

                return (rule.RuleInfo.Behavior == RuleBehavior.Default) ||
                       (rule.RuleInfo.Behavior == RuleBehavior.AlwaysAllow) ||
                       (rule.RuleInfo.Behavior == RuleBehavior.AlwaysBlock);
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Removes the rule with the given id. The value returned by DeleteRule is not inspected.
        /// </summary>
        [Profile]
        public virtual void DeleteUnifiedPolicy(Guid policyID)
        {
            var client = new RemoteRulesSettingsServiceClient();
            try
            {
                client.Open();
                var result = client.DeleteRule(policyID);
                client.Close();
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Fetches all full rules, then filters out the one whose id matches currentId. The filter
        /// is lazy, so it runs when the caller enumerates the result. If currentId matches no rule,
        /// every name is returned; duplicate names are kept.
        /// </summary>
        [Profile]
        public virtual IEnumerable<string> GetOtherUnifiedPolicyNames(Guid currentId)
        {
            var client = new RemoteRulesSettingsServiceClient();
            try
            {
                client.Open();
                var rules = client.GetRules();
                client.Close();

                return rules.Where(r => r.RuleInfo.Id != currentId).Select(rn => rn.RuleInfo.Name);
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Builds dashboard rows from the service's summary contract, which carries counts rather
        /// than the full filter lists. Each row takes its action from FinalAction on the summary,
        /// whereas the full rule uses Action. The rows are built eagerly, so a failure in any
        /// helper is caught here and aborts the client.
        /// </summary>
        [Profile]
        public virtual IEnumerable<PolicySummary> GetAllUnifiedPolicySummary()
        {
            var client = new RemoteRulesSettingsServiceClient();
            var rulesSummary = new List<PolicySummary>();

            try
            {
                client.Open();
                var rules = client.GetRulesSummary();
                client.Close();

                foreach (var remoteRule in rules)
                {
                    rulesSummary.Add(new PolicySummary
                    {
                        ID = remoteRule.RuleInfo.Id,
                        Name = remoteRule.RuleInfo.Name,
                        RuleType = this.ConvertToRuleType(remoteRule.RuleInfo.Behavior),
                        Action = this.ConvertFinalActionToModel(remoteRule.FinalAction),
                        Enabled = remoteRule.RuleInfo.IsEnabled,
                        Description = remoteRule.RuleInfo.Description,
                        LastModified = remoteRule.RuleInfo.LastModified,
                        Blocks = this.GetBlocksSummary(remoteRule),
                        AppliesTo = this.GetAppliesToSummary(remoteRule),
                        Exceptions = this.GetExceptionsSummary(remoteRule),
                        ScheduleIntervals = this.GetScheduleSummary(remoteRule)
                    });
                }

                return rulesSummary;
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Only the id, type, action, name, description, order, enabled flag, LastModified, sites,
        /// web categories, users, groups, reputation range and schedules come from the remote rule.
        /// Every other property is filled with a fixed default: empty sequences, false flags, new
        /// empty objects, and activity logging enabled. A settings object read here and saved
        /// through AddOrUpdateUnifiedPolicy therefore carries only what the decoder encodes.
        /// </summary>
        private UnifiedPolicySettings ConvertRemoteRuleToPolicySettings(RemoteRule rule)
        {
            return new UnifiedPolicySettings
                   {
                       ID = rule.RuleInfo.Id,
                       RuleType = this.ConvertToRuleType(rule.RuleInfo.Behavior),
                       Action = this.ConvertFinalActionToModel(rule.Action),
                       Name = rule.RuleInfo.Name,
                       Description = rule.RuleInfo.Description,
                       Order = rule.RuleInfo.Priority,
                       Enabled = rule.RuleInfo.IsEnabled,
                       LastModified = rule.RuleInfo.LastModified,

                       //credentials
                       IncludedSites = this.GetSites(rule),
                       IncludedApplications = Enumerable.Empty<string>(),
                       IncludedWebCategories = this.GetIncludedWebCategories(rule),
                       IncludedUsers = this.GetUsers(rule),
                       IncludedGroups = this.GetGroups(rule),
                       IncludedIPs = Enumerable.Empty<string>(),
                       ExcludedApplications = Enumerable.Empty<string>(),
                       ExcludedSites = this.GetSites(rule, true),
                       ExcludedGroups = this.GetGroups(rule, true),
                       ExcludedUsers = this.GetUsers(rule, true),
                       Reputation = this.GetReputation(rule),
                       BandwidthThreshold = new BandwidthThreshold(),
                       TimeThreshold = new TimeThreshold(),

                       // content filtering
                       UrlScanning = false,
                       IncludedFileTypes = Enumerable.Empty<string>(),
                       IncludedFileTypeCategories = Enumerable.Empty<string>(),
                       AvScanning = false,
                       DownloadWindow = false,

                       // schedule
                       ScheduleItems = this.GetScheduleItems(rule),

                       //notifications
                       AdminNotificationInfo = new AdminNotificationInfo(),
                       BreacherNotificationInfo = new BreacherNotificationInfo(),

                       //activity logging
                       ActivityLogging = new ActivityLogging
                                         {
                                             IsEnabled = true
                                         }
                   };
        }

        /// <summary>
        /// Returns the Start and End of the first ReputationIndexFilter among the destination
        /// filters. It returns null when Destination is null or holds no such filter; any later
        /// reputation filters are ignored.
        /// </summary>
        private ReputationIndexRange GetReputation(RemoteRule rule)
        {
            if (rule.Destination != null)
            {
                var reputationIndex =
                    rule.Destination.Where(d => d is ReputationIndexFilter).FirstOrDefault() as
                    ReputationIndexFilter;

                if (reputationIndex != null)
                {
                    return new ReputationIndexRange
                           {
                               Start = reputationIndex.Start,
                               End = reputationIndex.End
                           };
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// Projects each schedule filter to a ScheduleItem with its time range and days. The
        /// projection is lazy, and a null Schedules list yields an empty sequence rather than null.
        /// </summary>
        private IEnumerable<ScheduleItem> GetScheduleItems(RemoteRule rule)
        {
            if (rule.Schedules != null)
            {
                return rule.Schedules.Select(sf =>
                                             {
                                                 return new ScheduleItem
                                                        {
                                                            StartTime = sf.TimeRange.Start,
                                                            EndTime = sf.TimeRange.End,
                                                            ActiveDays = sf.Days
                                                        };
                                             });
            }

            return Enumerable.Empty<ScheduleItem>();
        }

        /// <summary>
        /// Takes the category name of every WebCategoryFilter in Destination. There is no
        /// included/excluded split for categories, so all of them count as included.
        /// </summary>
        private IEnumerable<string> GetIncludedWebCategories(RemoteRule rule)
        {
            if (rule.Destination != null)
            {
                return rule.Destination.Where(d => d is WebCategoryFilter).Select(d => (d as WebCategoryFilter).Category.Name);
            }

            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Keeps UserFilter sources whose IsExcluded equals the flag, which defaults to false for
        /// included users. For example, with user filters a (IsExcluded false) and b (IsExcluded
        /// true), GetUsers(rule) yields a and GetUsers(rule, true) yields b. A null Source gives an
        /// empty sequence.
        /// </summary>
        private IEnumerable<string> GetUsers(RemoteRule rule, bool isExcluded = false)
        {
            if (rule.Source != null)
            {
                return rule.Source.Where(d => d is UserFilter).Select(d =>
                                                                       {
                                                                           return d as UserFilter;
                                                                       }).Where(d => d.IsExcluded == isExcluded).Select(d => d.Name);
            }

            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Uses the same split as GetUsers, but applied to GroupFilter sources.
        /// </summary>
        private IEnumerable<string> GetGroups(RemoteRule rule, bool isExcluded = false)
        {
            if (rule.Source != null)
            {
                return rule.Source.Where(d => d is GroupFilter).Select(d =>
                                                                        {
                                                                            return d as GroupFilter;
                                                                        }).Where(d => d.IsExcluded == isExcluded).Select(d => d.Name);
            }

            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Uses the same split as GetUsers, but applied to UrlDestinationFilter entries in
        /// Destination, yielding each filter's Name.
        /// </summary>
        private IEnumerable<string> GetSites(RemoteRule rule, bool isExcluded = false)
        {
            if (rule.Destination != null)
            {
                return rule.Destination.Where(d => d is UrlDestinationFilter).Select(d =>
                                                                            {
                                                                                return d as UrlDestinationFilter;
                                                                            }).Where(d => d.IsExcluded == isExcluded).Select(d => d.Name);
            }

            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Maps the service's action onto the UI's action, with None becoming PassThrough. Any
        /// other value throws ArgumentOutOfRangeException.
        /// </summary>
        private FilterAction ConvertFinalActionToModel(FinalAction action)
        {
            switch (action)
            {
                case FinalAction.Allow:
                    return FilterAction.Allow;
                case FinalAction.Block:
                    return FilterAction.Block;
                case FinalAction.Warn:
                    return FilterAction.Warn;
                case FinalAction.None:
                    return FilterAction.PassThrough;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// This is the inverse of ConvertFinalActionToModel, so the four actions round-trip
        /// unchanged: PassThrough goes back to None.
        /// </summary>
        private FinalAction ConvertToFinalAction(FilterAction action)
        {
            switch (action)
            {
                case FilterAction.Allow:
                    return FinalAction.Allow;
                case FilterAction.Block:
                    return FinalAction.Block;
                case FilterAction.Warn:
                    return FinalAction.Warn;
                case FilterAction.PassThrough:
                    return FinalAction.None;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Maps the four UI rule types one-to-one onto service behaviors. Unmapped values throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private RuleBehavior ConvertToRuleBehaviour(RuleType ruleType)
        {
            switch (ruleType)
            {
                case RuleType.Default:
                    return RuleBehavior.Default;
                case RuleType.AlwaysAllow:
                    return RuleBehavior.AlwaysAllow;
                case RuleType.AlwaysBlock:
                    return RuleBehavior.AlwaysBlock;
                case RuleType.Regular:
                    return RuleBehavior.Regular;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// This is the inverse of ConvertToRuleBehaviour. A behavior outside the four known ones
        /// throws, which makes any read that meets it fail.
        /// </summary>
        private RuleType ConvertToRuleType(RuleBehavior ruleBehavior)
        {
            switch (ruleBehavior)
            {
                case RuleBehavior.Default:
                    return RuleType.Default;
                case RuleBehavior.AlwaysAllow:
                    return RuleType.AlwaysAllow;
                case RuleBehavior.AlwaysBlock:
                    return RuleType.AlwaysBlock;
                case RuleBehavior.Regular:
                    return RuleType.Regular;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Copies the URL and web-category counts and the reputation flag from the destination
        /// summary. DestinationFilterSummary is dereferenced without a null check.
        /// </summary>
        private Blocks GetBlocksSummary(FilterRuleSummary summary)
        {
            return new Blocks
                   {
                       Websites = summary.DestinationFilterSummary.UrlsCount,
                       WebCategories = summary.DestinationFilterSummary.WebCategoriesCount,
                       IsRepIndexEnabled = summary.DestinationFilterSummary.IsReputationFilterActive
                   };
        }

        /// <summary>
        /// Copies the included user and group counts from the source summary, which is dereferenced
        /// without a null check.
        /// </summary>
        private AppliesTo GetAppliesToSummary(FilterRuleSummary summary)
        {
            return new AppliesTo
                   {
                       Users = summary.SourceFilterSummary.UsersCount,
                       Groups = summary.SourceFilterSummary.GroupsCount
                   };
        }

        /// <summary>
        /// Combines the excluded URL count from the destination summary with the excluded user and
        /// group counts from the source summary.
        /// </summary>
        private Exceptions GetExceptionsSummary(FilterRuleSummary summary)
        {
            return new Exceptions
                   {
                       Urls = summary.DestinationFilterSummary.ExcludedUrlsCount,
                       Users = summary.SourceFilterSummary.ExcludedUsersCount,
                       Groups = summary.SourceFilterSummary.ExcludedGroupsCount
                   };
        }

        /// <summary>
        /// Applies the same lazy projection as GetScheduleItems to the summary's Schedule list,
        /// returning an empty sequence when that list is null.
        /// </summary>
        private IEnumerable<ScheduleItem> GetScheduleSummary(FilterRuleSummary summary)
        {
            if (summary.Schedule != null)
            {
                return summary.Schedule.Select(sf =>
                                               {
                                                   return new ScheduleItem
                                                          {
                                                              StartTime = sf.TimeRange.Start,
                                                              EndTime = sf.TimeRange.End,
                                                              ActiveDays = sf.Days
                                                          };
                                               });
            }

            return Enumerable.Empty<ScheduleItem>();
        }
    }
}
