/*
 * Turns stored filtering rules and routing rules into the contract objects of the filter
 * communication layer. Each rule's filter is produced by a RuleFilterBuilder, which is set up
 * according to the constructor used. Final action, threshold, actions and scan options are mapped
 * by private helpers. The list overloads of ConvertRules drop disabled rules and catch and log
 * per-rule failures, so a single bad rule never stops the rest from being converted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

using SourceFilter = BeldaTia.Common.Data.SourceFilter;
using BeldaTia.Common.Data;
using BeldaTia.FilterComm.ContractsConverter;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
    public class FilterRulesConverter
    {
        IEnumerable<FileTypeCategory> fileTypesCategories;
        /// <summary>
        /// Null when the parameterless constructor is used; GenerateBehaviorOptions then leaves the
        /// Kaspersky block flags unset.
        /// </summary>
        SecurityEnginesStateHolder securityEnginesSettings;
        int unknownFileTypeId;

        /// <summary>
        /// Created by every constructor; only the third one gives it file-type categories, the
        /// unknown-type id and application settings.
        /// </summary>
        RuleFilterBuilder builder;

        public FilterRulesConverter()
        {
            this.builder = new RuleFilterBuilder();
        }

        public FilterRulesConverter(SecurityEnginesStateHolder securityEnginesSettings)
        {
            this.securityEnginesSettings = securityEnginesSettings;
            this.builder = new RuleFilterBuilder();
        }

        public FilterRulesConverter(IEnumerable<FileTypeCategory> fileTypesCategories, int unknownFileTypeId,
                                    IApplicationsSettings applicationsSettings,
                                    SecurityEnginesStateHolder securityEnginesSettings)
        {
            this.fileTypesCategories = fileTypesCategories;
            this.unknownFileTypeId = unknownFileTypeId;
            this.securityEnginesSettings = securityEnginesSettings;

            this.builder = new RuleFilterBuilder(fileTypesCategories, unknownFileTypeId, applicationsSettings);
        }

        /// <summary>
        /// Any exception from a missing RuleInfo or RouteDestination, or from the builder,
        /// propagates; the list overload of ConvertRules catches it.
        /// </summary>
        public Contracts.RoutingRule ConvertToRoutingRule(BeldaTia.Common.Data.RoutingRule rule)
        {
            return new Contracts.RoutingRule()
            {
                Id = rule.RuleInfo.Id.ToString(),
                Name = rule.RuleInfo.Name,
                Priority = rule.RuleInfo.Priority,
                Host = rule.RouteDestination.Host,
                Port = rule.RouteDestination.Port,
                Filter = builder.GenerateFilterForRule(rule)
            };
        }

        /// <summary>
        /// Throws when the action is not one of the four known values; Scan is null when the rule
        /// has no AVFilters.
        /// </summary>
        public Contracts.Rule ConvertRule(BeldaTia.Common.Data.Rule rule)
        {
            return new Contracts.Rule()
            {
                Id = rule.RuleInfo.Id.ToString(),
                Name = rule.RuleInfo.Name,
                Priority = rule.RuleInfo.Priority,
                Final = ConvertFinalAction(rule.Action),
                Filter = builder.GenerateFilterForRule(rule),
                Threshold = GenerateThresholdForRule(rule),
                Actions = GenerateActionsForRule(rule),
                Scan = GenerateScanOptionsForRule(rule.AVFilters, securityEnginesSettings),
                AccessApprovalEnabled = rule.AccessApprovalEnabled
            };
        }

        public List<Contracts.Rule> ConvertRules(List<BeldaTia.Common.Data.Rule> rules)
        {
            List<Contracts.Rule> convertedRules = new List<Contracts.Rule>();

            foreach (BeldaTia.Common.Data.Rule rule in rules)
            {
                // Disabled rules are left out of the result entirely rather than being sent with a
                // disabled marker.
                if (!rule.RuleInfo.IsEnabled) continue;
                // A failure is logged with the rule id and that rule is skipped, so the result can
                // be shorter than the input: for example, 5 rules with 1 disabled and 1 throwing
                // give 3 converted rules.
                try
                {
                    Contracts.Rule convertedRule = ConvertRule(rule);
                    convertedRules.Add(convertedRule);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to convert rule {0}: {1}", rule.RuleInfo.Id, ex);
                }
            }

            return convertedRules;
        }

        /// <summary>
        /// Chosen over the Rule overload by the element type of the list; it skips and logs in the
        /// same way, using ConvertToRoutingRule.
        /// </summary>
        public List<Contracts.RoutingRule> ConvertRules(List<BeldaTia.Common.Data.RoutingRule> rules)
        {
            List<Contracts.RoutingRule> convertedRules = new List<Contracts.RoutingRule>();

            foreach (BeldaTia.Common.Data.RoutingRule rule in rules)
            {
                if (!rule.RuleInfo.IsEnabled) continue;
                try
                {
                    Contracts.RoutingRule convertedRule = ConvertToRoutingRule(rule);
                    convertedRules.Add(convertedRule);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to convert routing rule {0}: {1}", rule.RuleInfo.Id, ex);
                }
            }

            return convertedRules;
        }

        private static Contracts.ScanningOptions GenerateScanOptionsForRule(AVScanning scanning, SecurityEnginesStateHolder securityEnginesSettings)
        {
            // A rule without AV settings gets a null Scan rather than scan options with everything
            // switched off.
            if (scanning == null)
                return null;

            var scanOptions = new Contracts.ScanningOptions();

            scanOptions.IsDownloadWindowEnabled = scanning.ShouldUseDownloadWindow;
            scanOptions.IsScanEnabled = scanning.IsAVScanningEnabled;
            scanOptions.Engines = new Contracts.AntivirusEngines();
            scanOptions.Engines.Bitdefender = scanning.ShouldUseBitdefender;
            scanOptions.Engines.Kaspersky = scanning.ShouldUseKaspersky;
            // Behavior options come from the shared engine settings, not from the rule, so every
            // converted rule gets the same block flags.
            scanOptions.BehaviorOptions = GenerateBehaviorOptions(securityEnginesSettings);

            return scanOptions;
        }

        private static Contracts.ScanningBehaviorOptions GenerateBehaviorOptions(SecurityEnginesStateHolder securityEnginesSettings)
        {
            var options = new Contracts.ScanningBehaviorOptions();

            // Without settings, the three block flags keep whatever values the
            // ScanningBehaviorOptions constructor gives them.
            if (securityEnginesSettings != null)
            {
                var kasperskySettings = securityEnginesSettings.GetKasperskySettings();

                options.BlockCorrupted = kasperskySettings.BlockCorrupted;
                options.BlockPasswordProtected = kasperskySettings.BlockPasswordProtected;
                options.BlockSuspicious = kasperskySettings.BlockSuspicious;
            }

            return options;
        }

        private static Contracts.FinalAction ConvertFinalAction(BeldaTia.Common.Data.FinalAction action)
        {
            switch (action)
            {
                case BeldaTia.Common.Data.FinalAction.Allow:
                    return Contracts.FinalAction.allow;
                case BeldaTia.Common.Data.FinalAction.Block:
                    return Contracts.FinalAction.block;
                case BeldaTia.Common.Data.FinalAction.None:
                    return Contracts.FinalAction.none;
                case BeldaTia.Common.Data.FinalAction.Warn:
                    return Contracts.FinalAction.warn;
                default:
                    // The thrown exception aborts conversion of this rule only, when it is called
                    // through ConvertRules.
                    throw new Exception(String.Format("unknown filter rule final action: {0}", action));
            }
        }

        private static Contracts.Threshold GenerateThresholdForRule(BeldaTia.Common.Data.Rule rule)
        {
            return ThresholdBuilderFactory.CreateThreshold(rule.Threshold);
        }

        private static List<Contracts.Action> GenerateActionsForRule(BeldaTia.Common.Data.Rule rule)
        {
            // The order of the AddRange calls fixes the output order: alerts, logs, queries,
            // license exceptions, then unblock requests; within each kind the source order is
            // kept.
            var actionsBuilder = new BeldaTia.FilterComm.ContractsConverter.Actions();

            actionsBuilder.AddRange(CreateAlertActionBuilder(rule.Actions));
            actionsBuilder.AddRange(CreateLogActionBuilder(rule.Actions));
            actionsBuilder.AddRange(CreateQueryActionBuilder(rule.Actions));
            actionsBuilder.AddRange(CreateLicenseExceptionActionBuilder(rule.Actions));
            actionsBuilder.AddRange(CreateUnblockRequestActionBuilder(rule.Actions));

            var contractActions = new List<Contracts.Action>();
            // The converted actions are written into the list passed in, not returned.
            actionsBuilder.AsContractAction(contractActions);
            return contractActions;
        }

        /// <summary>
        /// Returns an empty list for null input; otherwise it keeps only the elements of runtime
        /// type T, and the `is` test also drops null entries.
        /// </summary>
        private static IEnumerable<T> GetFilters<T>(IEnumerable<SourceFilter> filters) where T : class
        {
            if (filters == null)
            {
                return new List<T>();
            }

            return
                filters
                    .Where(filter => filter is T)
                    .Select(filter => filter as T)
                    .ToList();
        }

        /// <summary>
        /// Same type filtering for actions: for [AlertAction, LogAction, AlertAction] with T =
        /// AlertAction it returns the two alert actions in their original order. ToList runs the
        /// filter immediately.
        /// </summary>
        private static IEnumerable<T> GetActions<T>(IEnumerable<ExecutableAction> actions) where T : class
        {
            if (actions == null)
            {
                return new List<T>();
            }

            return
                actions
                    .Where(action => action is T)
                    .Select(action => action as T)
                    .ToList();
        }

        /// <summary>
        /// Applies the same null and type filtering to file-type filters.
        /// </summary>
        private static IEnumerable<T> GetFileTypesFilters<T>(IEnumerable<FileTypeFilter> fileTypeFilters) where T : class
        {
            if (fileTypeFilters == null)
            {
                return new List<T>();
            }

            return
                fileTypeFilters
                    .Where(filter => filter is T)
                    .Select(filter => filter as T)
                    .ToList();
        }

        /// <summary>
        /// An iterator, so nothing runs until AddRange enumerates it; it yields one contract alert
        /// action for each source alert action.
        /// </summary>
        private static IEnumerable<ContractsConverter.Action> CreateAlertActionBuilder(IEnumerable<ExecutableAction> actions)
        {
            var alertActions = GetActions<BeldaTia.Common.Data.AlertAction>(actions);

            foreach (var action in alertActions)
            {
                yield return new ContractsConverter.AlertAction(action);
            }
        }

        private static IEnumerable<ContractsConverter.Action> CreateLogActionBuilder(IEnumerable<ExecutableAction> actions)
        {
            var logActions = GetActions<BeldaTia.Common.Data.LogAction>(actions);

            foreach (var action in logActions)
            {
                // Only the full-URL logging flag is carried over from the source log action.
                yield return new ContractsConverter.LogAction(action.LogFullUrl);
            }
        }

        private static IEnumerable<ContractsConverter.Action> CreateQueryActionBuilder(IEnumerable<ExecutableAction> actions)
        {
            var queryActions = GetActions<QueryUpdateAction>(actions);

            foreach (var action in queryActions)
            {
                // Each query update becomes a query action holding its parameter name and value.
                yield return new QueryAction(action.ParameterName, action.ParameterValue);
            }
        }

        /// <summary>
        /// Takes a List rather than an IEnumerable, which rule.Actions satisfies at the call site.
        /// </summary>
        private static IEnumerable<ContractsConverter.Action> CreateLicenseExceptionActionBuilder(List<ExecutableAction> actions)
        {
            var licenseExceptionsActions = GetActions<BeldaTia.Common.Data.LicenseExceptionAction>(actions);

            foreach (var action in licenseExceptionsActions)
            {
                // The contract action carries no data from the source, so only the number of
                // license-exception actions is kept.
                yield return new ContractsConverter.LicenseExceptionAction();
            }
        }

        private static IEnumerable<ContractsConverter.Action> CreateUnblockRequestActionBuilder(List<ExecutableAction> actions)
        {
            var unblockRequestActions = GetActions<BeldaTia.Common.Data.UrlApprovalRequestAction>(actions);

            foreach (var action in unblockRequestActions)
            {
                // As with license exceptions, each approval request gives one data-free contract
                // action.
                yield return new ContractsConverter.UrlApprovalRequestAction();
            }
        }
    }
}
