/*
 * Maps filter-rule policies between the UI models and the filter-rule settings service's Rule
 * contract. Every remote call runs as open, call, close on a fresh client, and any failure aborts
 * the client and rethrows. Reads fetch a Rule and pass it to ConvertFilterRuleToPolicySettings,
 * which fans out to small extractors over Destination, Source, FileTypes, Threshold and Actions,
 * and also calls the general-settings and file-type services for each rule. Writes go the other
 * way: UnifiedPolicyDecoder builds the filter lists, while local converters map enums and turn
 * notification settings into executable actions. A summary region maps the lighter
 * FilterRuleSummary into count-based PolicySummary objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANDETRO.WebMonitor.UI.Common.Attributes;
using LANDETRO.WebMonitor.UI.Services.Converters;
using LANDETRO.WebMonitor.UI.Services.FileTypeSettings;
using LANDETRO.WebMonitor.UI.Services.FilterRuleSettings;
using LANDETRO.WebMonitor.UI.Services.GeneralSettings;
using LANDETRO.WebMonitor.UI.Services.Models;
using ExecutableAction = LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ExecutableAction;
using BandwithDataUnits = LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.BandwithDataUnits;
using SurfTimeUnits = LANDETRO.WebMonitor.UI.Services.Models.SurfTimeUnits;
using BandwidthMeasureUnit = LANDETRO.WebMonitor.UI.Services.Models.BandwidthMeasureUnit;
using BandwidthThreshold = LANDETRO.WebMonitor.UI.Services.Models.BandwidthThreshold;
using CategoryType = LANDETRO.WebMonitor.UI.Services.Models.CategoryType;
using TimeIntervalType = LANDETRO.WebMonitor.UI.Services.Models.TimeIntervalType;
using System.ServiceModel;

namespace LANDETRO.WebMonitor.UI.Services
{
    /// <summary>
    /// Holds no fields. Each method creates its own service client and closes or aborts it before
    /// returning, so instances carry nothing between calls.
    /// </summary>
    public class FilterRuleSettingsService
    {
        /// <summary>
        ///     Gets the unified policy.
        /// </summary>
        /// <param name="policyID">Policy's ID.</param>
        /// <returns>the policy found.</returns>
        [Profile]
        public virtual UnifiedPolicySettings GetUnifiedPolicy(Guid policyID)
        {
            // A new client per call; the channel lives only for this method and is closed on
            // success or aborted in the catch below.
            var client = new FilterRulesSettingsServiceClient();
            try
            {
                client.Open();
                Rule rule = client.GetRuleById(policyID);
                // Closed before conversion, because converting does not use this channel;
                // conversion opens its own clients to other services.
                client.Close();

                // Conversion still runs inside the try, so an exception from it, such as an
                // unmapped behavior value, reaches the catch below and is rethrown from there.
                return ConvertFilterRuleToPolicySettings(rule);
            }
            catch (Exception)
            {
                // Abort rather than Close: a channel left faulted by the failing call cannot be
                // closed gracefully, and Abort releases it without another round trip. The bare
                // throw then rethrows the original exception with its stack trace.
                client.Abort();
                throw;
            }
        }

        /// <summary>
        ///     Get all unified policies.
        /// </summary>
        /// <returns>all unified policies</returns>
        [Profile]
        public virtual IEnumerable<UnifiedPolicySettings> GetAllUnifiedPolicy()
        {
            var client = new FilterRulesSettingsServiceClient();
            var policies = new List<UnifiedPolicySettings>();
            try
            {
                client.Open();
                // Full rules rather than summaries, because each one is converted into complete
                // policy settings below.
                List<Rule> rules = client.GetRules();
                client.Close();

                // Each conversion makes its own calls to the general-settings and file-type
                // services, so N rules cost 1 + 4N remote calls in total; 10 rules mean 41.
                foreach (Rule rule in rules)
                {
                    UnifiedPolicySettings policySettings = ConvertFilterRuleToPolicySettings(rule);
                    policies.Add(policySettings);
                }

                // The list is fully built by now, so callers enumerate finished objects and
                // trigger no further service work.
                return policies;
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        ///     Get policies info, i.e. only their names, status and type
        /// </summary>
        /// <returns>the policies info</returns>
        [Profile]
        public virtual IEnumerable<Policy> GetRulesInfo()
        {
            var client = new FilterRulesSettingsServiceClient();
            try
            {
                client.Open();
                // Lightweight info only: ID, name, description, status, priority, behavior and
                // timestamp, with no filter lists.
                List<ExtendedRuleInfo> rulesInfo = client.GetRulesInfo();
                client.Close();

                // The Select is deferred. The Policy objects, and the behavior conversion that can
                // throw ArgumentOutOfRangeException, are produced only when the caller enumerates,
                // after this method and its try block have returned, and again on every
                // enumeration.
                return
                    rulesInfo.Select(
                        info =>
                        new Policy
                        {
                            ID = info.Id,
                            Description = info.Description,
                            Enabled = info.IsEnabled,
                            Expired = info.IsExpired,
                            Name = info.Name,
                            Order = info.Priority,
                            RuleType = ConvertToRuleType(info.Behavior),
                            LastModified = info.LastModified
                        });
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        ///     Adds or updates the unified policy.
        /// </summary>
        /// <param name="policySettings">the policy to add/update.</param>
        [Profile]
        public virtual void AddOrUpdateUnifiedPolicy(UnifiedPolicySettings policySettings)
        {
            var client = new FilterRulesSettingsServiceClient();

            try
            {
                // The decoder turns the UI settings into the service's filter lists. It is built
                // before the client opens, so a failure while decoding reaches the catch with the
                // channel never opened.
                var decoder = new UnifiedPolicyDecoder(policySettings);

                // Priority takes the UI order, and LastModified is passed through as given; this
                // method does not stamp the time, unlike UpdateUnifiedPolicyStatus.
                var filterRule = new Rule
                {
                    RuleInfo =
                        new RuleInfo
                        {
                            Id = policySettings.ID,
                            Behavior = ConvertToRuleBehaviour(policySettings.RuleType),
                            IsEnabled = policySettings.Enabled,
                            Name = policySettings.Name,
                            Description = policySettings.Description,
                            Priority = policySettings.Order,
                            LastModified = policySettings.LastModified
                        },
                    Destination = decoder.GenerateFilters(),
                    Source = decoder.GenerateSourceFilters(),
                    Threshold = decoder.GenerateThreshold(),
                    Schedules = decoder.GenerateScheduleFilters(),
                    FileTypes = decoder.GenerateFileTypesFilter(),
                    Action = ConvertToFinalAction(policySettings.Action),
                    AccessApprovalEnabled = policySettings.AccesApprovalEnabled,
                    AVFilters = ConvertAvFilters(policySettings),
                    Actions = ConvertToFilterExecutableActions(policySettings)
                };

                // The channel is opened only once the whole Rule exists, so it stays open just for
                // the single AddOrUpdateRule call.
                client.Open();
                client.AddOrUpdateRule(filterRule);
                client.Close();
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        ///     Updates the policies' timestamp
        /// </summary>
        [Profile]
        public virtual void UpdatePoliciesTimeStamp()
        {
            var client = new FilterRulesSettingsServiceClient();
            try
            {
                client.Open();
                // A single call with no arguments; nothing local is sent or changed.
                client.UpdatePoliciesTimeStamp();
                client.Close();
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        ///     Get all unified policies summary.
        /// </summary>
        /// <returns>the unified policies</returns>
        [Profile]
        public virtual IEnumerable<PolicySummary> GetAllUnifiedPolicySummary()
        {
            var client = new FilterRulesSettingsServiceClient();
            var policies = new List<PolicySummary>();
            try
            {
                client.Open();
                // Summaries carry counts and flags instead of full filter lists, so no extra
                // service calls are made per rule, unlike GetAllUnifiedPolicy.
                List<FilterRuleSummary> ruleSummaries = client.GetRulesSummary();
                client.Close();

                foreach (FilterRuleSummary ruleSummary in ruleSummaries)
                {
                    // The summary helpers below read DestinationFilterSummary,
                    // SourceFilterSummary, FileTypeFilterSummary, ThresholdFilterSummary and
                    // ExecutableActionsSummary without null checks, so each summary is expected to
                    // carry all of them; only Schedule is checked for null.
                    policies.Add(new PolicySummary
                    {
                        ID = ruleSummary.RuleInfo.Id,
                        Name = ruleSummary.RuleInfo.Name,
                        RuleType = ConvertToRuleType(ruleSummary.RuleInfo.Behavior),
                        Action = ConvertFinalActionToModel(ruleSummary.FinalAction),
                        Enabled = ruleSummary.RuleInfo.IsEnabled,
                        IsExpired = ruleSummary.IsExpired,
                        Description = ruleSummary.RuleInfo.Description,
                        LastModified = ruleSummary.RuleInfo.LastModified,
                        Blocks = GetBlocksSummary(ruleSummary),
                        AppliesTo = GetAppliesToSummary(ruleSummary),
                        Exceptions = GetExceptionsSummary(ruleSummary),
                        Thresholds = GetThresholdsSummary(ruleSummary),
                        ScheduleIntervals = GetScheduleSummary(ruleSummary),
                        Notify = GetNotificationSummary(ruleSummary)
                    });
                }

                return policies;
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Inverse of ConvertToRuleType below; the only renamed pair is TemporaryAllowAccess to
        /// TemporaryAllow. Any other value throws, which stops the save in AddOrUpdateUnifiedPolicy
        /// before the client opens.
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
                case RuleType.TemporaryAllowAccess:
                    return RuleBehavior.TemporaryAllow;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Builds the rule's action list from the notification settings: at most one AlertAction,
        /// then at most one LogAction, so the list holds zero, one or two entries.
        /// </summary>
        private List<ExecutableAction> ConvertToFilterExecutableActions(
            UnifiedPolicySettings policySettings)
        {
            var executableActionsList = new List<ExecutableAction>();
            // Alert before log fixes the list order. The readers use OfType, so they find each
            // action regardless of its position.
            ConvertAlertNotifications(policySettings, executableActionsList);
            ConvertLogNotifications(policySettings, executableActionsList);

            return executableActionsList;
        }

        private static void ConvertLogNotifications(UnifiedPolicySettings policySettings,
                                                    List<ExecutableAction> actions)
        {
            // A null or disabled ActivityLogging adds nothing. On read, GetActivityLogging treats
            // the mere presence of a LogAction as enabled, so the two sides round-trip.
            if (policySettings.ActivityLogging != null && policySettings.ActivityLogging.IsEnabled)
            {
                actions.Add(new LogAction
                {
                    LogFullUrl = policySettings.ActivityLogging.IsFullUrlEnabled
                });
            }
        }

        /// <summary>
        /// Folds the admin, breacher, hits and notification-center settings into one AlertAction.
        /// The readers depend on there being at most one, because they call Single over the
        /// matching alerts.
        /// </summary>
        private static void ConvertAlertNotifications(UnifiedPolicySettings policySettings,
                                                      List<ExecutableAction> actions)
        {
            // Admin notification counts only when at least one email is set; a message with no
            // emails is dropped.
            var adminNotify = policySettings.AdminNotificationInfo != null &&
                              policySettings.AdminNotificationInfo.Emails.Any();
            // A breacher message of only whitespace counts as no message.
            var breacherNotify = policySettings.BreacherNotificationInfo != null &&
                                 !string.IsNullOrWhiteSpace(policySettings.BreacherNotificationInfo.Message);
            // A hits count of zero means no hits notification.
            var hitsNotify = policySettings.HitsNotificationInfo != null &&
                             policySettings.HitsNotificationInfo.HitsCount != 0;
            var logAlert = policySettings.LogAlert;

            // Hits alone do not create an alert. With HitsCount 5 but no admin emails, no breacher
            // message and LogAlert false, no AlertAction is added and the hits setting is not
            // saved.
            if (adminNotify || breacherNotify || logAlert)
            {
                // One hit per minute is the default when no hits setting is given.
                // GetHitsNotificationInfo reads any alert with the Minute interval back as no hits
                // notification.
                var action =
                    new AlertAction
                    {
                        HitsThreshold = 1,
                        TimeInterval = HitsTimeInterval.Minute,
                        SendNotificationCenterAlert = policySettings.LogAlert
                    };

                if (adminNotify)
                {
                    action.AdministratorMessage = policySettings.AdminNotificationInfo.Message;
                    action.AdministratorsEmails = policySettings.AdminNotificationInfo.Emails.ToList();
                }

                if (breacherNotify)
                {
                    action.BreacherMessage = policySettings.BreacherNotificationInfo.Message;
                }

                // Overrides the defaults. For example, HitsCount 5 with TimeScale Daily gives
                // HitsThreshold 5 and TimeInterval Day.
                if (hitsNotify)
                {
                    action.HitsThreshold = policySettings.HitsNotificationInfo.HitsCount;
                    action.TimeInterval =
                        ToServiceTimeInterval(policySettings.HitsNotificationInfo.TimeScale);
                }

                actions.Add(action);
            }
        }

        /// <summary>
        /// Maps the UI scale to the service interval. Any other value falls back to Minute, which
        /// GetHitsNotificationInfo then reads back as no hits notification.
        /// </summary>
        private static HitsTimeInterval ToServiceTimeInterval(TimeIntervalType timeInterval)
        {
            switch (timeInterval)
            {
                case TimeIntervalType.Hourly:
                    return HitsTimeInterval.Hour;
                case TimeIntervalType.Daily:
                    return HitsTimeInterval.Day;
                case TimeIntervalType.Weekly:
                    return HitsTimeInterval.Week;
                case TimeIntervalType.Monthly:
                    return HitsTimeInterval.Month;
                default:
                    return HitsTimeInterval.Minute;
            }
        }

        /// <summary>
        /// A null AvEnginesSetting turns both engine flags on; only an explicit setting can turn
        /// either one off.
        /// </summary>
        private AVScanning ConvertAvFilters(UnifiedPolicySettings policySettings)
        {
            return new AVScanning
            {
                IsAVScanningEnabled = policySettings.AvScanning,
                ShouldUseDownloadWindow = policySettings.DownloadWindow,
                ShouldUseBitdefender = policySettings.AvEnginesSetting == null || policySettings.AvEnginesSetting.UseBitDefender,
                ShouldUseKaspersky = policySettings.AvEnginesSetting == null || policySettings.AvEnginesSetting.UseKaspersky,
            };
        }

        /// <summary>
        ///     Delete unified policy with given ID.
        /// </summary>
        /// <param name="policyID">Policy's ID</param>
        public void DeleteUnifiedPolicy(Guid policyID)
        {
            var client = new FilterRulesSettingsServiceClient();
            try
            {
                client.Open();
                bool result = client.DeleteRule(policyID);
                client.Close();
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        ///     Update the policy status.
        /// </summary>
        /// <param name="policyID">Policy's ID.</param>
        /// <param name="enable">If true, than enable.</param>
        public void UpdateUnifiedPolicyStatus(Guid policyID, bool enable)
        {
            var client = new FilterRulesSettingsServiceClient();
            try
            {
                client.Open();
                // Read, change and write all happen over one open channel. The stored rule is
                // fetched, only its enabled flag and timestamp change, and the whole rule is sent
                // back, so every other setting stays as the service stored it.
                Rule rule = client.GetRuleById(policyID);
                rule.RuleInfo.IsEnabled = enable;
                // Stamps local time from DateTime.Now, not UTC.
                rule.RuleInfo.LastModified = DateTime.Now;
                client.AddOrUpdateRule(rule);
                client.Close();
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        ///     Reorders policies
        /// </summary>
        /// <param name="policyIds">ordered list of policy Ids</param>
        public void ReorderPolicies(List<Guid> policyIds)
        {
            var client = new FilterRulesSettingsServiceClient();
            try
            {
                client.Open();
                client.ReorderRules(policyIds);
                client.Close();
            }
            catch (FaultException<RulesOutOfDateFault> e)
            {
                throw new FilterRulesException(e);
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        ///     Determines whether [is default policy] [the specified policy ID].
        /// </summary>
        /// <param name="policyID">Policy's ID.</param>
        /// <returns>
        ///     <c>true</c> if [is default policy] [the specified policy ID]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDefaultPolicy(Guid policyID)
        {
            var client = new FilterRulesSettingsServiceClient();
            try
            {
                client.Open();
                Rule rule = client.GetRuleById(policyID);
                client.Close();

                // True for the three built-in behaviors: Default, AlwaysAllow and AlwaysBlock.
                // Regular and TemporaryAllow return false.
                return rule.RuleInfo.Behavior == RuleBehavior.Default ||
                       rule.RuleInfo.Behavior == RuleBehavior.AlwaysAllow ||
                       rule.RuleInfo.Behavior == RuleBehavior.AlwaysBlock;
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        ///     Gets the names of the other unified policies.
        /// </summary>
        /// <param name="currentId">current policy ID.</param>
        /// <returns>the policy names.</returns>
        public IEnumerable<string> GetOtherUnifiedPolicyNames(Guid currentId)
        {
            var client = new FilterRulesSettingsServiceClient();
            try
            {
                client.Open();
                // Fetches full rules only to read their names, so every filter of every rule is
                // transferred.
                List<Rule> rules = client.GetRules();
                client.Close();

                // Names of all rules except the one with currentId, in service order. Duplicates
                // are kept, and an unknown currentId returns every name. The filtering is deferred
                // but runs over the list already fetched.
                return rules.Where(r => r.RuleInfo.Id != currentId).Select(rn => rn.RuleInfo.Name);
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        public IEnumerable<CategoryType> GetWebsiteContentCategories()
        {
            var client = new FilterRulesSettingsServiceClient();
            try
            {
                client.Open();
                var websiteContentCategories = client.GetWebsiteContentCategories();
                // A null category list from the service becomes an empty list instead of failing
                // the Select.
                websiteContentCategories = websiteContentCategories ?? new List<FilterRuleSettings.CategoryType>();
                // A category with null Categories gets an empty Subtypes sequence. The projection
                // is deferred, so new CategoryType objects are built each time the caller
                // enumerates.
                IEnumerable<CategoryType> categories = websiteContentCategories.Select(cg => new CategoryType
                {
                    ID = cg.ID,
                    Name = cg.Name,
                    Subtypes = cg.Categories == null ? Enumerable.Empty<CategorySubType>(): cg.Categories.Select(category => new CategorySubType{Name =  category.Name, ID = category.ID})
                });
                // Closing before the caller enumerates works because the list is already in
                // memory; the deferred Select makes no further calls.
                client.Close();

                return categories;
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }
        
        public IEnumerable<CategoryType> GetCategoryTypes()
        {
            var client = new FilterRulesSettingsServiceClient();
            try
            {
                client.Open();
                // Same projection as GetWebsiteContentCategories without its null handling. A null
                // list throws ArgumentNullException here, inside the try, and aborts the client. A
                // null Categories throws only later, when the caller enumerates the result.
                IEnumerable<CategoryType> categories = client.GetWebsiteContentCategories().Select(ct => new CategoryType
                {
                    ID = ct.ID,
                    Name = ct.Name,
                    Subtypes = ct.Categories.Select(c => new CategorySubType{ID = c.ID, Name = c.Name})
                });
                client.Close();

                return categories;
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        public IEnumerable<CategorySubType> GetWebsiteCategories()
        {
            var client = new FilterRulesSettingsServiceClient();
            try
            {
                client.Open();
                List<FilterRuleSettings.CategoryType> websiteContentCategories = client.GetWebsiteContentCategories();
                // All or nothing: if the list is null or any category has null Categories, the
                // whole result is empty. Otherwise the subtypes of every category are flattened in
                // order. For example, A with x and y plus B with z gives x, y, z, while a null
                // list under B alone gives nothing at all.
                IEnumerable<CategorySubType> categories = websiteContentCategories == null || !websiteContentCategories.All(c => c.Categories != null)
                                                              ? Enumerable.Empty<CategorySubType>()
                                                              : websiteContentCategories.SelectMany(cc => cc.Categories).Select(c => new CategorySubType{Name = c.Name, ID = c.ID});
                client.Close();

                return categories;
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        ///     Gets the names of the other policies.
        /// </summary>
        /// <param name="currentId">current policy ID.</param>
        /// <returns>the policy names.</returns>
        public IEnumerable<string> GetOtherRuleNames(Guid currentId)
        {
            var client = new FilterRulesSettingsServiceClient();
            try
            {
                client.Open();
                List<Rule> rules = client.GetRules();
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
        ///     Gets the license excluded entities.
        /// </summary>
        /// <returns>license excluded entities</returns>
        public IEnumerable<SettingsUserEntity> GetLicenseExcludedEntities()
        {
            var client = new FilterRulesSettingsServiceClient();
            try
            {
                client.Open();
                // The license-excepted rule is one rule held by the service and is fetched
                // directly rather than by ID.
                Rule rule = client.GetLicenseExceptedRule();
                client.Close();

                // A null rule gives an empty list through ExtractExcludedEntities.
                return ExtractExcludedEntities(rule);
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        ///     Adds or updates the license excepted rule.
        /// </summary>
        /// <param name="items">The items.</param>
        public void AddOrUpdateLicenseExceptedRule(IEnumerable<SettingsUserEntity> items)
        {
            var client = new FilterRulesSettingsServiceClient();

            try
            {
                // Only IPs and users survive: the temporary settings object carries just those two
                // lists, so entities of any other type are dropped.
                UnifiedPolicySettings newPolicy = BuildLicenseExceptedRule(items);
                var decoder = new UnifiedPolicyDecoder(newPolicy);

                // Only source filters are generated; the license exception is sent as a list of
                // sources, not as a whole rule.
                List<SourceFilter> sourceFilters = decoder.GenerateSourceFilters();

                client.Open();
                client.AddOrUpdateLicenseExcepted(sourceFilters);
                client.Close();
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Names of URL destinations not marked excluded; other filter kinds are skipped. The Where
        /// and Select are deferred over the rule's list, as in each extractor below.
        /// </summary>
        private IEnumerable<string> GetIncludedSites(Rule rule)
        {
            return rule.Destination == null
                       ? Enumerable.Empty<string>()
                       : rule.Destination.Where(
                                 d =>
                                 d is UrlDestinationFilter && !(d as UrlDestinationFilter).IsExcluded).Select(
                                     d => (d as UrlDestinationFilter).Name);
        }

        /// <summary>
        /// Mirror of GetIncludedSites that keeps only excluded URL filters, so each URL filter
        /// lands in exactly one of the two lists.
        /// </summary>
        private IEnumerable<string> GetExcludedSites(Rule rule)
        {
            return rule.Destination == null
                       ? Enumerable.Empty<string>()
                       : rule.Destination.Where(
                                 d =>
                                 d is UrlDestinationFilter && (d as UrlDestinationFilter).IsExcluded).Select(
                                     d => (d as UrlDestinationFilter).Name);
        }

        /// <summary>
        /// Application filters take their name from ApplicationData, not from the filter itself.
        /// </summary>
        private IEnumerable<string> GetIncludedApplication(Rule rule)
        {
            return rule.Destination == null
                       ? Enumerable.Empty<string>()
                       : rule.Destination.Where(
                                 d =>
                                 d is ApplicationFilter && !(d as ApplicationFilter).IsExcluded).Select(
                                     d => (d as ApplicationFilter).ApplicationData.Name);
        }

        private IEnumerable<string> GetExcludedApplication(Rule rule)
        {
            return rule.Destination == null
                       ? Enumerable.Empty<string>()
                       : rule.Destination.Where(
                                 d =>
                                 d is ApplicationFilter && (d as ApplicationFilter).IsExcluded).Select(
                                     d => (d as ApplicationFilter).ApplicationData.Name);
        }

        /// <summary>
        /// Web categories have no excluded counterpart: every WebCategoryFilter counts as included.
        /// </summary>
        private IEnumerable<string> GetIncludedWebCategories(Rule rule)
        {
            return rule.Destination == null
                       ? Enumerable.Empty<string>()
                       : rule.Destination.Where(d => d is WebCategoryFilter).Select(
                           d => (d as WebCategoryFilter).Category.Name);
        }

        /// <summary>
        /// The same holds for application categories: all of them count as included.
        /// </summary>
        private IEnumerable<string> GetIncludedAppCategories(Rule rule)
        {
            return rule.Destination == null
                       ? Enumerable.Empty<string>()
                       : rule.Destination.Where(d => d is ApplicationCategoryFilter).Select(
                           d => (d as ApplicationCategoryFilter).Name);
        }

        /// <summary>
        /// The source-side extractors split user, group and IP filters by IsExcluded, the same way
        /// the destination ones split sites and applications.
        /// </summary>
        private IEnumerable<string> GetIncludedUsers(Rule rule)
        {
            return rule.Source == null
                       ? Enumerable.Empty<string>()
                       : rule.Source.Where(d => d is UserFilter && !(d as UserFilter).IsExcluded).Select(
                           d => (d as UserFilter).Name);
        }

        private IEnumerable<string> GetExcludedUsers(Rule rule)
        {
            return rule.Source == null
                       ? Enumerable.Empty<string>()
                       : rule.Source.Where(d => d is UserFilter && (d as UserFilter).IsExcluded).Select(
                           d => (d as UserFilter).Name);
        }

        /// <summary>
        /// Each schedule filter maps to one ScheduleItem with its time-range start, end and active
        /// days; null Schedules gives an empty sequence.
        /// </summary>
        private IEnumerable<ScheduleItem> GetScheduleItems(Rule rule)
        {
            return rule.Schedules == null
                       ? Enumerable.Empty<ScheduleItem>()
                       : rule.Schedules.Select(sf => new ScheduleItem
                       {
                           StartTime = sf.TimeRange.Start,
                           EndTime = sf.TimeRange.End,
                           ActiveDays = sf.Days
                       });
        }

        private IEnumerable<string> GetIncludedGroups(Rule rule)
        {
            return rule.Source == null
                       ? Enumerable.Empty<string>()
                       : rule.Source.Where(d => d is GroupFilter && !(d as GroupFilter).IsExcluded).Select(
                           d => (d as GroupFilter).Name);
        }

        private IEnumerable<string> GetExcludedGroups(Rule rule)
        {
            return rule.Source == null
                       ? Enumerable.Empty<string>()
                       : rule.Source.Where(d => d is GroupFilter && (d as GroupFilter).IsExcluded).Select(
                           d => (d as GroupFilter).Name);
        }

        /// <summary>
        /// IP filters are returned as their AddressOrRange text, unchanged.
        /// </summary>
        private IEnumerable<string> GetIncludedIPs(Rule rule)
        {
            return rule.Source == null
                       ? Enumerable.Empty<string>()
                       : rule.Source.Where(d => d is IPAddressFilter && !(d as IPAddressFilter).IsExcluded).Select
                             (
                                 d => (d as IPAddressFilter).AddressOrRange);
        }

        private IEnumerable<string> GetExcludedIPs(Rule rule)
        {
            return rule.Source == null
                       ? Enumerable.Empty<string>()
                       : rule.Source.Where(d => d is IPAddressFilter && (d as IPAddressFilter).IsExcluded).Select
                             (
                                 d => (d as IPAddressFilter).AddressOrRange);
        }

        /// <summary>
        /// Only the first ReputationIndexFilter counts. When there is none, or Destination is null,
        /// this returns null rather than an empty value, unlike the sequence extractors.
        /// </summary>
        private ReputationIndexRange GetReputation(Rule rule)
        {
            if (rule.Destination != null)
            {
                var reputation =
                    rule.Destination.Where(d => d is ReputationIndexFilter).FirstOrDefault() as
                    ReputationIndexFilter;
                if (reputation != null)
                {
                    return new ReputationIndexRange {Start = reputation.Start, End = reputation.End};
                }
            }

            return null;
        }

        /// <summary>
        ///     Converts a MIDAS Service Filter Rule object to a Web Monitor Unified policy settings.
        /// </summary>
        /// <param name="rule">MIDAS service filter rule object.</param>
        /// <returns>Unified policy settings.</returns>
        [Profile]
        public virtual UnifiedPolicySettings ConvertFilterRuleToPolicySettings(Rule rule)
        {
            // The initializer runs GetWarningFlag and the three file-type readers immediately, and
            // each opens its own client, so every conversion costs four remote calls even when the
            // rule has no file types. When AVFilters is null, all AV flags become false but
            // AvEnginesSetting is still created. A later save through ConvertAvFilters therefore
            // keeps both engines off instead of defaulting them on.
            return new UnifiedPolicySettings
            {
                ID = rule.RuleInfo.Id,
                RuleType = ConvertToRuleType(rule.RuleInfo.Behavior),
                Action = ConvertFinalActionToModel(rule.Action),
                AccesApprovalEnabled = rule.AccessApprovalEnabled,
                Name = rule.RuleInfo.Name,
                Description = rule.RuleInfo.Description,
                Order = rule.RuleInfo.Priority,
                Enabled = rule.RuleInfo.IsEnabled,
                LastModified = rule.RuleInfo.LastModified,

                IncludedSites = GetIncludedSites(rule),
                IncludedApplications = GetIncludedApplication(rule),
                IncludedWebCategories = GetIncludedWebCategories(rule),
                IncludedApplicationsCategory = GetIncludedAppCategories(rule),
                IncludedUsers = GetIncludedUsers(rule),
                IncludedGroups = GetIncludedGroups(rule),
                IncludedIPs = GetIncludedIPs(rule),
                ExcludedSites = GetExcludedSites(rule),
                ExcludedApplications = GetExcludedApplication(rule),
                ExcludedUsers = GetExcludedUsers(rule),
                ExcludedIPs = GetExcludedIPs(rule),
                ExcludedGroups = GetExcludedGroups(rule),
                Reputation = GetReputation(rule),
                BandwidthThreshold = GetBandwidthThreshold(rule.Threshold),
                TimeThreshold = GetTimeThreshold(rule.Threshold),
                UrlScanning = GetUrlScanning(rule),
                IncludedFileTypes = GetFileTypes(rule),
                IncludedFileTypeCategories = GetFileTypeCategories(rule),
                IncludedCustomFileTypes = GetCustomFileTypes(rule),
                AvScanning = (rule.AVFilters != null && rule.AVFilters.IsAVScanningEnabled),
                AvEnginesSetting = new AvEnginesSetting
                {
                    UseBitDefender = (rule.AVFilters != null && rule.AVFilters.ShouldUseBitdefender),
                    UseKaspersky = (rule.AVFilters != null && rule.AVFilters.ShouldUseKaspersky)
                },
                DownloadWindow = (rule.AVFilters != null && rule.AVFilters.ShouldUseDownloadWindow),
                ScheduleItems = GetScheduleItems(rule),
                AdminNotificationInfo = GetAdminNotificationInfo(rule.Actions),
                BreacherNotificationInfo = GetBreacherNotificationInfo(rule.Actions),
                HitsNotificationInfo = GetHitsNotificationInfo(rule.Actions),
                ActivityLogging = GetActivityLogging(rule.Actions),
                ScheduleExpiry = GetScheduleExpiry(rule),
                LogAlert = HasLogAlertAction(rule.Actions),
                ShowEditWarningModal = GetWarningFlag(rule.RuleInfo.Behavior)
            };
        }

        /// <summary>
        /// Reads the notification-center flag from the first AlertAction only; no alert, or null
        /// actions, gives false.
        /// </summary>
        private bool HasLogAlertAction(List<ExecutableAction> executableActions)
        {
            if (executableActions != null)
            {
                var actions = executableActions.OfType<AlertAction>().ToList();
                if (actions.Count != 0)
                {
                    return actions[0].SendNotificationCenterAlert;
                }
            }

            return false;
        }

        /// <summary>
        /// Picks which edit-warning flag applies to the rule's behavior from the general-settings
        /// service's modal flags. Regular and TemporaryAllow share the tutorial flag. An unmapped
        /// behavior throws after Close, and the catch below aborts and rethrows it.
        /// </summary>
        private bool GetWarningFlag(RuleBehavior ruleBehavior)
        {
            // This makes a separate service call for every converted rule. GetAllUnifiedPolicy
            // therefore makes one call per rule.
            var client = new GeneralSettingsServiceClient();
            try
            {
                client.Open();
                var modalFlags = client.GetInfoModalFlags();
                client.Close();

                switch (ruleBehavior)
                {
                    case RuleBehavior.Default:
                        return modalFlags.ShowWarningForDefaultPolicy;
                    case RuleBehavior.AlwaysAllow:
                        return modalFlags.ShowWarningForWhitelist;
                    case RuleBehavior.AlwaysBlock:
                        return modalFlags.ShowWarningForBlacklist;
                    case RuleBehavior.Regular:
                    case RuleBehavior.TemporaryAllow:
                        return modalFlags.ShowEditPolicyTutorial;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// The expiry filter is looked for among the Source filters, not Destination. Only the
        /// first one is used, and null means no expiry.
        /// </summary>
        private ScheduleExpiry GetScheduleExpiry(Rule rule)
        {
            if(rule.Source != null)
            {
                var filter = rule.Source.Where(d => d is SchedulerExpiryFilter).FirstOrDefault() as SchedulerExpiryFilter;
                if (filter != null)
                {
                    return new ScheduleExpiry { ExpireDateTime = filter.ExpireDateTime };
                }
            }

            return null;
        }

        /// <summary>
        /// Inverse of ConvertToRuleBehaviour. An unknown behavior throws
        /// ArgumentOutOfRangeException, which fails the conversion of the whole rule.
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
                case RuleBehavior.TemporaryAllow:
                    return RuleType.TemporaryAllowAccess;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Single after DefaultIfEmpty returns the one matching alert or a blank
        /// AdminNotificationInfo. It throws InvalidOperationException if two alerts both carry
        /// emails; ConvertAlertNotifications never writes more than one AlertAction.
        /// </summary>
        private AdminNotificationInfo GetAdminNotificationInfo(List<ExecutableAction> executableActions)
        {
            if (executableActions != null)
            {
                return
                    executableActions
                        .OfType<AlertAction>()
                        .Where(action => action.AdministratorsEmails != null && action.AdministratorsEmails.Any())
                        .Select(action => new AdminNotificationInfo
                        {
                            Emails = action.AdministratorsEmails,
                            Message = action.AdministratorMessage
                        })
                        .DefaultIfEmpty(new AdminNotificationInfo())
                        .Single();
            }

            return new AdminNotificationInfo();
        }

        /// <summary>
        /// Same Single pattern: a blank BreacherNotificationInfo when no alert has a message.
        /// </summary>
        private BreacherNotificationInfo GetBreacherNotificationInfo(List<ExecutableAction> executableActions)
        {
            if (executableActions != null)
            {
                return
                    executableActions
                        .OfType<AlertAction>()
                        .Where(action => !string.IsNullOrEmpty(action.BreacherMessage))
                        .Select(action => new BreacherNotificationInfo {Message = action.BreacherMessage})
                        .DefaultIfEmpty(new BreacherNotificationInfo())
                        .Single();
            }

            return new BreacherNotificationInfo();
        }

        private HitsNotificationInfo GetHitsNotificationInfo(List<ExecutableAction> executableActions)
        {
            if (executableActions != null)
            {
                // Alerts with the Minute interval are filtered out. The writer's default of one
                // hit per minute therefore reads as HitsCount 0, and so does any stored threshold
                // at Minute, such as 5 per minute.
                return
                    executableActions
                        .OfType<AlertAction>()
                        .Where(action => action.HitsThreshold != 0 && action.TimeInterval != HitsTimeInterval.Minute)
                        .Select(action => new HitsNotificationInfo
                        {
                            HitsCount = action.HitsThreshold,
                            TimeScale = ToViewTimeInterval(action.TimeInterval)
                        })
                        .DefaultIfEmpty(new HitsNotificationInfo {HitsCount = 0})
                        .Single();
            }

            return new HitsNotificationInfo();
        }

        /// <summary>
        /// Reached only for intervals other than Minute, since GetHitsNotificationInfo filters
        /// Minute out first.
        /// </summary>
        private static TimeIntervalType ToViewTimeInterval(HitsTimeInterval timeInterval)
        {
            switch (timeInterval)
            {
                case HitsTimeInterval.Hour:
                    return TimeIntervalType.Hourly;
                case HitsTimeInterval.Day:
                    return TimeIntervalType.Daily;
                case HitsTimeInterval.Week:
                    return TimeIntervalType.Weekly;
                case HitsTimeInterval.Month:
                    return TimeIntervalType.Monthly;
                default:
                    // Any value not mapped falls through to this throw. It is not a silent default
                    // the way it is in ToServiceTimeInterval.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// A LogAction's presence alone means logging is enabled. No LogAction gives a default
        /// ActivityLogging, and two would make Single throw.
        /// </summary>
        private ActivityLogging GetActivityLogging(List<ExecutableAction> executableActions)
        {
            if (executableActions != null)
            {
                return
                    executableActions
                        .OfType<LogAction>()
                        .Select(action => new ActivityLogging {IsEnabled = true, IsFullUrlEnabled = action.LogFullUrl})
                        .DefaultIfEmpty(new ActivityLogging())
                        .Single();
            }

            return new ActivityLogging();
        }

        /// <summary>
        /// Predefined file types are fetched even when the rule has no file types, because the
        /// client opens before the null check. Matching is by ID against SingleFileTypeFilter
        /// entries, and each match contributes its Name.
        /// </summary>
        private IEnumerable<string> GetFileTypes(Rule rule)
        {
            var client = new FileTypeSettingsServiceClient();
            try
            {
                client.Open();
                FileType[] fileTypeSettings = client.ListAvailablePredefinedFileTypes();
                client.Close();

                if (rule.FileTypes != null)
                {
                    var ids =
                        rule.FileTypes
                            .Where(f => f is SingleFileTypeFilter)
                            .Select(r => (r as SingleFileTypeFilter).FileTypeId);
                    // An ID found only in the custom list is skipped here and picked up by
                    // GetCustomFileTypes. With filter IDs 3 and 17, where only 3 is predefined,
                    // this returns a single name.
                    return fileTypeSettings.Where(n => ids.Contains(n.ID)).Select(s => s.Name);
                }

                return new List<string>();
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Uses the same SingleFileTypeFilter IDs as GetFileTypes but matches them against the
        /// custom list, returning MimeTypeReported instead of a name.
        /// </summary>
        private IEnumerable<string> GetCustomFileTypes(Rule rule)
        {
            var client = new FileTypeSettingsServiceClient();
            try
            {
                client.Open();
                FileType[] fileTypeSettings = client.GetCustomFileTypes();
                client.Close();

                if (rule.FileTypes != null)
                {
                    var ids =
                        rule.FileTypes
                            .Where(f => f is SingleFileTypeFilter)
                            .Select(r => (r as SingleFileTypeFilter).FileTypeId);
                    return fileTypeSettings.Where(n => ids.Contains(n.ID)).Select(s => s.MimeTypeReported);
                }

                return new List<string>();
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        private IEnumerable<string> GetFileTypeCategories(Rule rule)
        {
            var client = new FileTypeSettingsServiceClient();
            try
            {
                client.Open();
                FileTypeCategoryList fileTypeSettings = client.GetScanningFileCategories();
                client.Close();

                if (rule.FileTypes != null)
                {
                    var ids =
                        rule.FileTypes
                            .Where(f => f is FileTypeCategoryFilter)
                            .Select(r => (r as FileTypeCategoryFilter).FileTypeCategoryId);
                    // Category IDs come from FileTypeCategoryFilter entries and are matched
                    // against CategoriesList. The deferred ids query is re-run for each Contains
                    // check, as in the two readers above.
                    return fileTypeSettings.CategoriesList.Where(n => ids.Contains(n.ID)).Select(s => s.Name);
                }

                return new List<string>();
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Only a bandwidth threshold fills this; a surf-time or null Threshold gives a default
        /// BandwidthThreshold. The explicit cast narrows the service value to int.
        /// </summary>
        private BandwidthThreshold GetBandwidthThreshold(Threshold threshold)
        {
            var filter = threshold as FilterRuleSettings.BandwidthThreshold;
            if (filter != null)
            {
                return new BandwidthThreshold
                {
                    ThresholdValue = (int) filter.ThresholdValue,
                    BandwidthDirection = ConvertToDirection(filter.Direction),
                    MeasureUnit = ConvertToMeasureUnit(filter.Units),
                    TimeScale = ConvertToTimeScale(filter.Interval)
                };
            }

            return new BandwidthThreshold();
        }

        /// <summary>
        /// Counterpart for surf-time thresholds. A rule holds a single Threshold object, so at most
        /// one of the two results carries data.
        /// </summary>
        private TimeThreshold GetTimeThreshold(Threshold threshold)
        {
            var filter = threshold as SurfTimeThreshold;
            if (filter != null)
            {
                return new TimeThreshold
                {
                    ThresholdValue = (int) filter.ThresholdValue,
                    MeasureUnit = ConvertToMeasureUnit(filter.Units),
                    TimeScale = ConvertToTimeScale(filter.Interval)
                };
            }

            return new TimeThreshold();
        }

        /// <summary>
        /// Unlike ToViewTimeInterval, all four scales map one to one here, and anything else
        /// throws.
        /// </summary>
        private TimeIntervalType ConvertToTimeScale(FilterRuleSettings.TimeIntervalType timeIntervalType)
        {
            switch (timeIntervalType)
            {
                case FilterRuleSettings.TimeIntervalType.Hourly:
                    return TimeIntervalType.Hourly;
                case FilterRuleSettings.TimeIntervalType.Daily:
                    return TimeIntervalType.Daily;
                case FilterRuleSettings.TimeIntervalType.Weekly:
                    return TimeIntervalType.Weekly;
                case FilterRuleSettings.TimeIntervalType.Monthly:
                    return TimeIntervalType.Monthly;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Bandwidth units KB, MB and GB map by name; other values throw.
        /// </summary>
        private BandwidthMeasureUnit ConvertToMeasureUnit(BandwithDataUnits bandwithDataUnits)
        {
            switch (bandwithDataUnits)
            {
                case BandwithDataUnits.KB:
                    return BandwidthMeasureUnit.KB;
                case BandwithDataUnits.MB:
                    return BandwidthMeasureUnit.MB;
                case BandwithDataUnits.GB:
                    return BandwidthMeasureUnit.GB;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Overload for surf-time units, where only Minutes and Hours are mapped.
        /// </summary>
        private SurfTimeUnits ConvertToMeasureUnit(FilterRuleSettings.SurfTimeUnits surfTimeDataUnits)
        {
            switch (surfTimeDataUnits)
            {
                case FilterRuleSettings.SurfTimeUnits.Minutes:
                    return SurfTimeUnits.Minutes;
                case FilterRuleSettings.SurfTimeUnits.Hours:
                    return SurfTimeUnits.Hours;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// All maps to AllBandwidth; Download and Upload keep their names.
        /// </summary>
        private BandwidthDirection ConvertToDirection(InetDirection bandwidthDirection)
        {
            switch (bandwidthDirection)
            {
                case InetDirection.All:
                    return BandwidthDirection.AllBandwidth;
                case InetDirection.Download:
                    return BandwidthDirection.Download;
                case InetDirection.Upload:
                    return BandwidthDirection.Upload;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// URL scanning comes from the first MaliciousWebsitesFilter's IsEnabled flag. No such
        /// filter, or no destinations, means off.
        /// </summary>
        private bool GetUrlScanning(Rule rule)
        {
            if (rule.Destination != null)
            {
                var filter = rule.Destination.FirstOrDefault(d => d is MaliciousWebsitesFilter);
                if (filter != null)
                {
                    var result = filter as MaliciousWebsitesFilter;
                    return result.IsEnabled;
                }
            }

            return false;
        }

        /// <summary>
        /// PassThrough in the UI model is stored as None in the service; the other three keep their
        /// names.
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
        /// Inverse mapping, so a None read back becomes PassThrough.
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
        /// Returns IPs first, then users, from the rule's non-excluded source filters. Excluded
        /// entries and groups are left out, and a null rule gives an empty list.
        /// </summary>
        private IEnumerable<SettingsUserEntity> ExtractExcludedEntities(Rule rule)
        {
            var items = new List<SettingsUserEntity>();
            if (rule != null)
            {
                items.AddRange(GetIncludedIPs(rule).Select((ip) => new SettingsUserEntity
                {
                    EntityType = UserType.IPAddress,
                    Value = ip
                }));

                items.AddRange(GetIncludedUsers(rule).Select((user) => new SettingsUserEntity
                {
                    EntityType = UserType.User,
                    Value = user
                }));
            }

            return items;
        }

        private UnifiedPolicySettings BuildLicenseExceptedRule(IEnumerable<SettingsUserEntity> items)
        {
            // Every setting other than these two lists stays at its default. Both sequences are
            // deferred over items, so items is enumerated when the decoder reads them.
            return new UnifiedPolicySettings
            {
                IncludedIPs = items.Where((type) => type.EntityType == UserType.IPAddress).Select((ip) => ip.Value),
                IncludedUsers = items.Where((type) => type.EntityType == UserType.User).Select((user) => user.Value)
            };
        }

        #region Policy Summary

        /// <summary>
        /// Copies counts and active flags straight from the service summary. File counts come from
        /// FileTypeFilterSummary, and AV state comes from the summary itself.
        /// </summary>
        private Blocks GetBlocksSummary(FilterRuleSummary summary)
        {
            return new Blocks
            {
                Websites = summary.DestinationFilterSummary.UrlsCount,
                WebCategories = summary.DestinationFilterSummary.WebCategoriesCount,
                Apps = summary.DestinationFilterSummary.AppsCount,
                AppCategories = summary.DestinationFilterSummary.AppCategoriesCount,
                Files = summary.FileTypeFilterSummary.FilesCount,
                CustomFile = summary.FileTypeFilterSummary.CustomFileCount,
                FileCategories = summary.FileTypeFilterSummary.FileCategoriesCount,
                IsAvScanningEnabled = summary.IsAvFilterActive,
                IsUrlScanningEnabled = summary.DestinationFilterSummary.IsMaliciousFilterActive,
                IsRepIndexEnabled = summary.DestinationFilterSummary.IsReputationFilterActive
            };
        }

        /// <summary>
        /// Included counts only; the excluded counts go to GetExceptionsSummary.
        /// </summary>
        private AppliesTo GetAppliesToSummary(FilterRuleSummary summary)
        {
            return new AppliesTo
            {
                Ips = summary.SourceFilterSummary.IpsCount,
                Users = summary.SourceFilterSummary.UsersCount,
                Groups = summary.SourceFilterSummary.GroupsCount
            };
        }

        /// <summary>
        /// The excluded counts combine the destination summary (URLs, apps) and the source summary
        /// (users, groups, IPs).
        /// </summary>
        private Exceptions GetExceptionsSummary(FilterRuleSummary summary)
        {
            return new Exceptions
            {
                Urls = summary.DestinationFilterSummary.ExcludedUrlsCount,
                Apps = summary.DestinationFilterSummary.ExcludedAppsCount,
                Users = summary.SourceFilterSummary.ExcludedUsersCount,
                Groups = summary.SourceFilterSummary.ExcludedGroupsCount,
                IPs = summary.SourceFilterSummary.ExcludedUserIPsCount
            };
        }

        /// <summary>
        /// Only whether each threshold kind is active, not its value.
        /// </summary>
        private Thresholds GetThresholdsSummary(FilterRuleSummary summary)
        {
            return new Thresholds
            {
                Bandwidth = summary.ThresholdFilterSummary.IsBandWidthActive,
                Time = summary.ThresholdFilterSummary.IsTimeActive
            };
        }

        /// <summary>
        /// Same mapping as GetScheduleItems but over the summary's Schedule list, again empty when
        /// null.
        /// </summary>
        private IEnumerable<ScheduleItem> GetScheduleSummary(FilterRuleSummary summary)
        {
            return summary.Schedule == null
                       ? Enumerable.Empty<ScheduleItem>()
                       : summary.Schedule.Select(sf => new ScheduleItem
                       {
                           StartTime = sf.TimeRange.Start,
                           EndTime = sf.TimeRange.End,
                           ActiveDays = sf.Days
                       });
        }

        /// <summary>
        /// Only the admin and breacher notification flags are mapped into the summary; hits and
        /// logging settings are not.
        /// </summary>
        private Notify GetNotificationSummary(FilterRuleSummary summary)
        {
            return new Notify
            {
                Administrator = summary.ExecutableActionsSummary.IsAdminNotificationActive,
                User = summary.ExecutableActionsSummary.IsBreacherNotificationActive
            };
        }
        #endregion
    }
}
