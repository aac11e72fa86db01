/*
 * Keeps an ordered list of rules in memory, loaded from and saved through an
 * IGenericRulesSerializer, along with a priority-sorted list of only the enabled rules. Every
 * change works on a copy: the copy is edited and its priorities recomputed, rulesChanged is raised
 * with it, and only then does Commit swap it in, rebuild the enabled list and write it out. If a
 * subscriber throws, the list is therefore neither swapped nor saved. One rule with a fixed id,
 * the license-exception rule, is kept out of the visible lists and out of reorder input, and a
 * flag tracks whether it exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
    public class GeneralRulesSettings<Rule> where Rule : GenericRule
    {
        public delegate void RulesChanged(List<Rule> newRules, EventArgs e);

        /// <summary>
        /// Raised with the new list before that list is committed.
        /// </summary>
        public event RulesChanged rulesChanged;


        private List<Rule> rulesList;
        /// <summary>
        /// Holds only the enabled rules, sorted by Priority. It is rebuilt on every commit and read
        /// only by GetRulePriority.
        /// </summary>
        private List<Rule> enabledRulesList;
        private IGenericRulesSerializer<Rule> serializer;
        /// <summary>
        /// Fixed id that marks the license-exception rule.
        /// </summary>
        private readonly Guid licenseExceptionGuid = new Guid("7445A679-C3DD-45FE-8BDF-A5C694AFA139");
        /// <summary>
        /// True when that rule was present at load or was added through AddOrUpdateLicenseExcepted.
        /// It sets how many ids a reorder expects and puts the rule back in front when reordering.
        /// </summary>
        private bool hasLicenseExceptionRule;

        public GeneralRulesSettings(IGenericRulesSerializer<Rule> serializer)
        {
            this.serializer = serializer;
            // The loaded rules are copied into a new list, so later edits do not touch the
            // serializer's collection.
            rulesList = new List<Rule>(serializer.GetRulesList());
            rulesChanged += (List<Rule> rules, EventArgs e) =>{ }; // In case we don't have any subscribers
            hasLicenseExceptionRule = rulesList.Exists(rule => rule.RuleInfo.Id.Equals(licenseExceptionGuid));
            UpdateEnabledRules();
        }
        
        /// <summary>
        /// Returns the live list with the license-exception rule included; a later commit replaces
        /// this list rather than changing it.
        /// </summary>
        public IEnumerable<Rule> GetAllRules()
        {
            return rulesList;
        }
        
        public IEnumerable<Rule> GetVisibleRules()
        {
            return rulesList.Where(rule => !rule.RuleInfo.Id.Equals(licenseExceptionGuid));
        }

        /// <summary>
        /// Order matters here: the list is swapped first, the enabled list is rebuilt from it, and
        /// then the whole list is written through the serializer.
        /// </summary>
        public void Commit(List<Rule> rules)
        {
            rulesList = rules;
            UpdateEnabledRules();
            serializer.UpdateRulesList(rules);
        }

        private void UpdateEnabledRules()
        {
            enabledRulesList = rulesList.Where(r => r.RuleInfo.IsEnabled).ToList();
            enabledRulesList.Sort((a, b) => a.RuleInfo.Priority.CompareTo(b.RuleInfo.Priority));
        }

        public List<Rule> CloneCurrentRules()
        {
            return rulesList.ToList();
        }

        public Rule GetRuleById(Guid id)
        {
            return rulesList.FirstOrDefault(rule => rule.RuleInfo.Id.Equals(id));
        }

        /// <summary>
        /// Gives the zero-based index in the enabled, priority-sorted list, not the stored Priority
        /// value. With enabled rules at priorities 1, 2 and 4, the rule at 4 gives 2; disabled or
        /// unknown ids give -1.
        /// </summary>
        public int GetRulePriority(Guid id)
        {
            var priority = enabledRulesList.FindIndex((r => r.RuleInfo.Id == id));

            return priority;
        }

        public IEnumerable<RuleInfo> GetRulesInfo()
        {
            return rulesList
                .Where(rule => !rule.RuleInfo.Id.Equals(licenseExceptionGuid))
                .Select(rule => rule.RuleInfo)
                .OrderBy(ruleInfo => ruleInfo.Priority);
        }

        /// <summary>
        /// Removes every rule with this id from a copy. When none matched, nothing is raised or
        /// saved and false is returned.
        /// </summary>
        public bool DeleteRule(Guid id)
        {
            var newRulesList = CloneCurrentRules();

            bool isRuleRemoved = ModifyRulesForDelete(newRulesList, id, hasLicenseExceptionRule);

            if (isRuleRemoved)
            {
                rulesChanged?.Invoke(newRulesList, new EventArgs());
                Commit(newRulesList);
            }

            return isRuleRemoved;
        }

        public void AddOrUpdateRule(Rule newRule)
        {
            AddOrUpdateRuleWithPriority(newRule, priority:-1);
        }

        public void AddTemporaryRule(Rule rule)
        {
            AddOrUpdateRuleWithPriority(rule, priority: 1);
        }

        /// <summary>
        /// A priority of -1 means append at the end with a priority equal to the new index.
        /// </summary>
        private void AddOrUpdateRuleWithPriority(Rule newRule, int priority = -1)
        {
            var newRulesList = CloneCurrentRules();

            ModifyRulesForAddOrUpdate(newRule, newRulesList, priority);

            // Renumbering runs over a filtered copy, so the indices count only the non-license
            // rules. With the license rule first and then A and B, a non-Default A and B get 1 and
            // 2, and the license rule keeps its priority.
            RecomputePriorities(newRulesList.Where(rule => !rule.RuleInfo.Id.Equals(licenseExceptionGuid)).ToList());
            rulesChanged?.Invoke(newRulesList, new EventArgs());
            Commit(newRulesList);
        }

        /// <summary>
        /// Builds the license-exception rule from the given sources and adds it, or replaces the
        /// one there is, with priority 0.
        /// </summary>
        public void AddOrUpdateLicenseExcepted(IEnumerable<SourceFilter> sourceFilter)
        {
            // Set before the add, so a later reorder expects one fewer id and keeps this rule in
            // front.
            hasLicenseExceptionRule = true;
            AddOrUpdateRuleWithPriority((Rule)(GenericRule)new LicenseExceptedRule(sourceFilter).Build(), priority: 0);
        }

        public Rule GetLicenseExceptedRule()
        {
            return GetRuleById(licenseExceptionGuid);
        }

        public void ReorderRules(IEnumerable<Guid> rulesIds)
        {
            ValidateInputReorderedList(rulesIds);

            var newRulesList = new List<Rule>();

            // Builds the new list from scratch: the license-exception rule first when the flag is
            // set, then each listed rule in the given order.
            ModifyRulesForReorder(rulesIds, newRulesList, this);

            rulesChanged?.Invoke(newRulesList, new EventArgs());
            Commit(newRulesList);
        }

        #region Private methods

        private static bool ModifyRulesForDelete(List<Rule> rules, Guid id, bool hasLicenseExceptionRule)
        {
            int removedRulesCount = rules.RemoveAll(rule => rule.RuleInfo.Id.Equals(id));
            if (removedRulesCount > 0)
            {
                RecomputePriorities(rules);
            }
            return removedRulesCount > 0;
        }

        private static void RecomputePriorities(List<Rule> rules)
        {
            for (int i = 0; i < rules.Count; i++)
            {
                Rule rule = rules[i];
                // Rules with Default behavior keep their stored priority, and the others take
                // their 1-based position. For [A Default 5, B, C] the result is A 5, B 2, C 3.
                rule.RuleInfo.Priority = (rules[i].RuleInfo.Behavior == RuleBehavior.Default) ? rules[i].RuleInfo.Priority : i + 1;
            }
        }

        private static void ModifyRulesForAddOrUpdate(Rule newRule, List<Rule> rulesToApply, int priorityForNewRule)
        {
            int ruleIndex = rulesToApply.FindIndex(rule => rule.RuleInfo.Id.Equals(newRule.RuleInfo.Id));

            if (ruleIndex < 0)
            {
                rulesToApply.Add(newRule);
                // For example, with three existing rules the append makes Count 4, so the new rule
                // gets priority 3 when -1 is passed. A rule that is updated instead keeps its slot
                // and the priority it carries.
                newRule.RuleInfo.Priority = (priorityForNewRule == -1) ? (rulesToApply.Count - 1) : priorityForNewRule;
            }
            else
            {
                rulesToApply[ruleIndex] = newRule;
            }
            // The list is sorted by priority only when the priority is one of the
            // TemporaryRulePriorities values, which moves the added rule into its priority slot.
            if (priorityForNewRule == (int)TemporaryRulePriorities.PriorityForEnabling || priorityForNewRule == (int)TemporaryRulePriorities.PriorityForDownloading)
            {
                rulesToApply.Sort((a, b) => a.RuleInfo.Priority.CompareTo(b.RuleInfo.Priority));
            }
        }

        private static void ModifyRulesForReorder(IEnumerable<Guid> rulesIds, List<Rule> rulesToApply, GeneralRulesSettings<Rule> rulesSettings)
        {
            AddLicenseExceptedRuleIfRequired(rulesToApply, rulesSettings);

            ChangeExistingRulesPriorities(rulesIds, rulesToApply, rulesSettings);
        }

        private static void ChangeExistingRulesPriorities(IEnumerable<Guid> rulesIds, List<Rule> rulesToApply, GeneralRulesSettings<Rule> rulesSettings)
        {
            // Every id is checked before any rule is touched, so an unknown id throws before any
            // priority changes.
            if (rulesIds.Any(id => rulesSettings.GetRuleById(id) == null))
            {
                throw new RulesOutOfDateException();
            }
            for (int i = 0; i < rulesIds.Count(); i++)
            {
                HandleReordedRule(rulesIds, i, rulesToApply, rulesSettings);
            }
        }

        private static void HandleReordedRule(IEnumerable<Guid> rulesIds, int index, List<Rule> newRulesList, GeneralRulesSettings<Rule> rulesSettings)
        {
            var rule = rulesSettings.GetRuleById(rulesIds.ElementAt(index));
            if (rule == null)
            {
                throw new RulesOutOfDateException();
            }
            // Follows the same rule as RecomputePriorities: non-Default rules get index + 1 from
            // the requested order.
            rule.RuleInfo.Priority = (rule.RuleInfo.Behavior == RuleBehavior.Default) ? rule.RuleInfo.Priority : index + 1;
            newRulesList.Add(rule);
        }

        private static void AddLicenseExceptedRuleIfRequired(List<Rule> rulesToApply, GeneralRulesSettings<Rule> rulesSettings)
        {
            if (rulesSettings.hasLicenseExceptionRule)
            {
                Rule licenseExceptionRule = rulesSettings.GetLicenseExceptedRule();
                rulesToApply.Add(licenseExceptionRule);
            }
        }

        private void ValidateInputReorderedList(IEnumerable<Guid> rulesIds)
        {
            // For example, five stored rules that include the license-exception rule require
            // exactly four ids.
            int numberOfExpectedIds = hasLicenseExceptionRule ? (rulesList.Count - 1) : rulesList.Count;

            if (rulesIds.Count() != numberOfExpectedIds)
            {
                throw new RulesOutOfDateException();
            }
        }
        #endregion
    }
}
