/*
 * Extension methods that copy rules so that their RuleInfo can be changed without touching the
 * source.
 */
using System;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm
{
    internal static class RuleCloner
    {
        /// <summary>
        /// Copies the six RuleInfo properties one by one.
        /// </summary>
        public static RuleInfo Clone(this RuleInfo input)
        {
            return new RuleInfo
            {
                Behavior = input.Behavior,
                Description = input.Description,
                Id = input.Id,
                IsEnabled = input.IsEnabled,
                Name = input.Name,
                Priority = input.Priority
            };
        }

        /// <summary>
        /// Only RuleInfo is copied, through Clone; every other property is assigned directly, so
        /// any objects it refers to stay shared with the input, while RulesCentralizer changes only
        /// the copied Priority.
        /// </summary>
        public static Rule CloneInfo(this Rule input)
        {
            return new Rule
            {
                RuleInfo = input.RuleInfo.Clone(),
                Action = input.Action,
                Actions = input.Actions,
                AVFilters = input.AVFilters,
                Destination = input.Destination,
                FileTypes = input.FileTypes,
                Schedules = input.Schedules,
                Source = input.Source,
                Threshold = input.Threshold,
                Version = input.Version,
                AccessApprovalEnabled = input.AccessApprovalEnabled
            };
        }
    }
}
