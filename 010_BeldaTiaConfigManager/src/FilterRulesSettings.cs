/*
 * Keeps the shared store of filter rules for the configuration side. Each public call locks this
 * instance and forwards to a GeneralRulesSettings<Rule> that is loaded from the rules XML file.
 * When that store commits a change it raises rulesChanged, and UpdateFilter then pushes the full
 * rule list to the filter through a newly obtained communicator, so each add, update, delete or
 * reorder reaches the filter before it is saved. Reads also build display data: GetRulesInfo first
 * deletes expired temporary-allow rules, and the summaries combine each rule's filters through
 * FilterRuleSummaryHelper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;
using BeldaTia.ConfigManager.Utilities;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Exported as one shared MEF part, so everyone who imports IFilterRulesSettings gets the same
    /// instance and uses the same lock.
    /// </summary>
    [Export(typeof(IFilterRulesSettings))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class FilterRulesSettings : IFilterRulesSettings
    {
        /// <summary>
        /// Holds the in-memory rule list, and calls into it from this class are made while
        /// lock(this) is held.
        /// </summary>
        private GeneralRulesSettings<Rule> rulesSettings;
        private IFilterConfigurationCommunicatorFactory communicatorFactory;
        private ICategoryClassifier categoryClassifier;

        /// <summary>
        /// MEF uses this constructor. The rules file is Data\FilterRules.xml under the application
        /// path and is created with one default rule if it is missing. UpdateFilter is subscribed
        /// so that every committed change is sent to the filter.
        /// </summary>
        [ImportingConstructor]
        public FilterRulesSettings(IGeneralSettings generalSettings, IFilterConfigurationCommunicatorFactory communicatorFactory, ICategoryClassifier categoryClassifier)
        {
            GenericRulesSerializer<Rule> serializer = new GenericRulesSerializer<Rule>(Path.Combine(generalSettings.GetApplicationPath(), "Data\\FilterRules.xml"),
                                                                                        new DefaultFilterRuleCreator());
            rulesSettings = new GeneralRulesSettings<Rule>(serializer);
            rulesSettings.rulesChanged += UpdateFilter;
            this.communicatorFactory = communicatorFactory;
            this.categoryClassifier = categoryClassifier;
        }
        /// <summary>
        /// Takes an already built serializer instead of a file path, and does not set the category
        /// classifier.
        /// </summary>
        public FilterRulesSettings(IGenericRulesSerializer<Rule> serializer, IFilterConfigurationCommunicatorFactory communicatorFactory)
        {
            rulesSettings = new GeneralRulesSettings<Rule>(serializer);
            rulesSettings.rulesChanged += UpdateFilter;
            this.communicatorFactory = communicatorFactory;
        }
        public IEnumerable<Rule> GetAllRules()
        {
            lock (this)
            {
                return rulesSettings.GetAllRules();
            }
        }

        public IEnumerable<Rule> GetVisibleRules()
        {
            lock (this)
            {
                return rulesSettings.GetVisibleRules();
            }
        }

        public Rule GetRuleById(Guid id)
        {
            lock (this)
            {
                return rulesSettings.GetRuleById(id);
            }
        }

        /// <summary>
        /// Returns the rule's zero-based position among the enabled rules sorted by priority, or -1
        /// when the id is unknown or the rule is disabled.
        /// </summary>
        public int GetRulePriority(Guid id)
        {
            lock (this)
            {
                return rulesSettings.GetRulePriority(id);
            }

        }

        public bool DeleteRule(Guid id)
        {
            lock (this)
            {
                return rulesSettings.DeleteRule(id);
            }
        }

        /// <summary>
        /// Validation runs before the lock is taken, so if it throws nothing is changed or sent. A
        /// rule with an existing id is replaced in place, and a new rule is appended with a
        /// priority equal to its index.
        /// </summary>
        public void AddOrUpdateRule(Rule newRule)
        {
            RulesValidator validator = new RulesValidator(newRule);
            validator.Validate();
            lock (this)
            {
                rulesSettings.AddOrUpdateRule(newRule);
            }
        }

        public IEnumerable<ExtendedRuleInfo> GetRulesInfo()
        {
            lock (this)
            {
                // Expired temporary-allow rules are removed before the info is built, so they
                // never appear in the result. Each removal is its own commit and its own push to
                // the filter.
                CleanupTemporaryRules();

                return rulesSettings.GetVisibleRules().Select(rule =>
                {
                    // A rule with no source filters is treated as having none, which makes
                    // IsExpired false.
                    var filters = rule.Source ?? Enumerable.Empty<SourceFilter>();
                    // IsExpired looks only at the first expiry filter: one that expired yesterday
                    // gives true, and a rule with no expiry filter gives false.
                    var expireFilters = filters.OfType<SchedulerExpiryFilter>();
                    return new ExtendedRuleInfo
                    {
                        Id = rule.RuleInfo.Id,
                        Name = rule.RuleInfo.Name,
                        Description = rule.RuleInfo.Description,
                        IsEnabled = rule.RuleInfo.IsEnabled,
                        IsExpired = !expireFilters.IsNullOrEmpty() && expireFilters.First().ExpireDateTime < DateTime.Now,
                        Priority = rule.RuleInfo.Priority,
                        LastModified = rule.RuleInfo.LastModified,
                        Behavior = rule.RuleInfo.Behavior
                    };
                }).OrderBy(ruleInfo => ruleInfo.Priority);
            }
        }

        /// <summary>
        /// The ids must list every rule except the license-exception rule, in the new order.
        /// Otherwise RulesOutOfDateException is thrown and the rule list stays as it was.
        /// </summary>
        public void ReorderRules(IEnumerable<Guid> rulesIds)
        {
            lock (this)
            {
                rulesSettings.ReorderRules(rulesIds);
            }
        }

        /// <summary>
        /// Replaces the hidden license-exception rule, which has a fixed id, with one built from
        /// these source filters at priority 0.
        /// </summary>
        public void AddOrUpdateLicenseExcepted(IEnumerable<SourceFilter> sourceFilter)
        {
            lock (this)
            {
                rulesSettings.AddOrUpdateLicenseExcepted(sourceFilter);
            }
        }

        public Rule GetLicenseExceptedRule()
        {
            lock (this)
            {
                return rulesSettings.GetLicenseExceptedRule();
            }
        }

        /// <summary>
        /// Reads the categories from the classifier and sets Type to null on every nested category
        /// before returning the list.
        /// </summary>
        public IEnumerable<CategoryType> GetWebsiteContentCategories()
        {
            List<CategoryType> websiteContentCategories = categoryClassifier.GetCategoryTypes().ToList();
            foreach (var cat in websiteContentCategories)
            {
                foreach (var single_category in cat.Categories)
                    single_category.Type = null;
            }
            return websiteContentCategories;
        }

        /// <summary>
        /// The summaries are built inside the lock so that every visible rule is read from the same
        /// list; the finished list is returned after the lock is released.
        /// </summary>
        public IEnumerable<FilterRuleSummary> GetFilterRulesSummary()
        {
            List<FilterRuleSummary> filterRulesSummary = new List<FilterRuleSummary>();
            lock (this)
            {
                foreach (Rule rule in rulesSettings.GetVisibleRules())
                { 
                    filterRulesSummary.Add(GenerateFilterRuleSummary(rule));
                }
            }
            return filterRulesSummary;
        }

        /// <summary>
        /// Validated like AddOrUpdateRule, but a new rule gets priority 1. The list is re-sorted by
        /// priority when 1 matches one of the TemporaryRulePriorities values.
        /// </summary>
        public void AddTemporaryRule(Rule rule)
        {
            RulesValidator validator = new RulesValidator(rule);
            validator.Validate();
            lock (this)
            {
                rulesSettings.AddTemporaryRule(rule);
            }
        }

        /// <summary>
        /// Stamps every rule whose LastModified is still DateTime.MinValue with the current time,
        /// then saves the rules one at a time. Each save validates the rule, pushes the full list
        /// to the filter and rewrites the file. The loop is not disturbed by the saves, because
        /// each commit swaps in a new list instead of changing the one being read.
        /// </summary>
        public void UpdatePoliciesTimeStamp()
        {
            var rules = GetAllRules();
            foreach (var rule in rules)
            {
                if (rule.RuleInfo.LastModified == DateTime.MinValue)
                {
                    rule.RuleInfo.LastModified = DateTime.Now;
                }
                AddOrUpdateRule(rule);
            }            
        }


        #region Private methods

        /// <summary>
        /// Handles rulesChanged. It gets a new communicator for each change, opens its channel
        /// before sending, and disposes it afterwards. The serial id is the current time in ticks,
        /// so later pushes normally carry larger ids.
        /// </summary>
        private void UpdateFilter(List<Rule> rules, EventArgs e)
        {
            using (IFilterConfigurationCommunicator communicator = communicatorFactory.GetCommunicator())
            {
                long serialID = DateTime.Now.Ticks;
                communicator.OpenCommunicationChannel();
                communicator.SetRules(rules, serialID);
            }
        }

        private FilterRuleSummary GenerateFilterRuleSummary(Rule rule)
        {
            // A rule with no source filters or no expiry filter counts as not expired, and missing
            // AV filters count as scanning turned off.
            var expireFilter = (rule.Source != null) ? rule.Source.Find(s => s is SchedulerExpiryFilter) as SchedulerExpiryFilter : null;
            return new FilterRuleSummary
            {
                RuleInfo = rule.RuleInfo,
                IsExpired = (expireFilter != null) ? expireFilter.ExpireDateTime < DateTime.Now : false,
                FinalAction = rule.Action,
                IsAvFilterActive = (rule.AVFilters != null) ? rule.AVFilters.IsAVScanningEnabled : false,
                SourceFilterSummary = FilterRuleSummaryHelper.GenerateSourceFilterSummary(rule.Source),
                DestinationFilterSummary = FilterRuleSummaryHelper.GenerateDestFilterSummary(rule.Destination),
                FileTypeFilterSummary = FilterRuleSummaryHelper.GenerateFileTypeFilterSummary(rule.FileTypes),
                ThresholdFilterSummary = FilterRuleSummaryHelper.GenerateThresholdFilterSummary(rule.Threshold),
                Schedule = rule.Schedules, 
                ExecutableActionsSummary = FilterRuleSummaryHelper.GetExecutableActionsSummary(rule.Actions),
            };
        }

        /// <summary>
        /// Runs under the caller's lock. Deleting inside the loop works because DeleteRule commits
        /// a fresh copy of the list while the loop keeps reading the earlier one.
        /// </summary>
        private void CleanupTemporaryRules()
        {
            foreach (var ruleInfo in rulesSettings.GetRulesInfo())
            {
                if(ruleInfo.Behavior == RuleBehavior.TemporaryAllow)
                {
                    var ruleToCheck = rulesSettings.GetRuleById(ruleInfo.Id);
                    // Temporary-allow rules are dereferenced as carrying a SchedulerExpiryFilter,
                    // and the rule is deleted once its expiry time has passed.
                    var schedulerExpirerFilter = ruleToCheck.Source.Find(s => s is SchedulerExpiryFilter) as SchedulerExpiryFilter;

                    if(schedulerExpirerFilter.ExpireDateTime < DateTime.Now)
                    {
                        rulesSettings.DeleteRule(ruleInfo.Id);
                    }
                }
            }
        }
    }
}
    #endregion
