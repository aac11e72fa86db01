/*
 * Plain data for editing one policy: identity and order, the sites, apps, categories and file
 * types it targets, whom it applies to and excepts, and the reputation, threshold, scanning,
 * schedule, notification and logging options. Targets and exceptions are string sequences, and the
 * option types are separate objects the policy references. Nothing checks values or consistency,
 * so a new instance has null lists, zeroed numbers and false flags until filled.
 */
using System;
using System.Collections.Generic;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// One filtering policy as the console edits it. FilterRuleSettingsService and
    /// RemoteRulesSettingsService fill it from a rule, and UnifiedPolicyDecoder turns it back into
    /// the rule's filters.
    /// </summary>
    public class UnifiedPolicySettings
    {
        public Guid ID { get; set; }

        public RuleType RuleType { get; set; }

        public FilterAction Action { get; set; }

        public bool AccesApprovalEnabled { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Position of the policy among others; the type sets no range and does not keep values
        /// unique.
        /// </summary>
        public int Order { get; set; }

        public bool Enabled { get; set; }

        public DateTime LastModified { get; set; }

        /// <summary>
        /// Each Included or Excluded list is a sequence of strings that stays null unless set; null
        /// and empty are both possible, and duplicates are not removed here.
        /// </summary>
        public IEnumerable<string> IncludedSites { get; set; }

        public IEnumerable<string> IncludedApplications { get; set; }

        public IEnumerable<string> IncludedWebCategories { get; set; }

        public IEnumerable<string> IncludedApplicationsCategory { get; set; }

        public IEnumerable<string> IncludedUsers { get; set; }

        public IEnumerable<string> IncludedGroups { get; set; }

        public IEnumerable<string> IncludedIPs { get; set; }

        public IEnumerable<string> ExcludedSites { get; set; }

        public IEnumerable<string> ExcludedApplications { get; set; }

        public IEnumerable<string> ExcludedUsers { get; set; }

        public IEnumerable<string> ExcludedIPs { get; set; }

        public IEnumerable<string> ExcludedGroups { get; set; }

        /// <summary>
        /// Reputation, BandwidthThreshold, TimeThreshold and the other option objects below are
        /// references that stay null until assigned.
        /// </summary>
        public ReputationIndexRange Reputation { get; set; }

        public BandwidthThreshold BandwidthThreshold { get; set; }

        public TimeThreshold TimeThreshold { get; set; }

        public bool UrlScanning { get; set; }

        public IEnumerable<string> IncludedFileTypes { get; set; }

        public IEnumerable<string> IncludedFileTypeCategories { get; set; }

        public IEnumerable<string> IncludedCustomFileTypes { get; set; }

        /// <summary>
        /// AvScanning and AvEnginesSetting are independent; nothing here requires an engine to be
        /// chosen when scanning is on.
        /// </summary>
        public bool AvScanning { get; set; }

        public AvEnginesSetting AvEnginesSetting { get; set; }

        public bool DownloadWindow { get; set; }

        public IEnumerable<ScheduleItem> ScheduleItems { get; set; }

        public AdminNotificationInfo AdminNotificationInfo { get; set; }

        public BreacherNotificationInfo BreacherNotificationInfo { get; set; }

        public HitsNotificationInfo HitsNotificationInfo { get; set; }

        public ActivityLogging ActivityLogging { get; set; }

        public ScheduleExpiry ScheduleExpiry { get; set; }

        public bool LogAlert { get; set; }

        public bool ShowEditWarningModal { get; set; }
    }

    /// <summary>
    /// The reputation index band a policy filters on.
    /// </summary>
    public class ReputationIndexRange
    {
        /// <summary>
        /// Start and End are unsigned, so neither can be negative, but nothing checks that Start
        /// does not exceed End.
        /// </summary>
        public uint Start { get; set; }

        public uint End { get; set; }
    }

    public class BandwidthThreshold
    {
        public int ThresholdValue { get; set; }

        public BandwidthDirection BandwidthDirection { get; set; }

        public BandwidthMeasureUnit MeasureUnit { get; set; }

        /// <summary>
        /// Typed TimeIntervalType, not the TimeScale enum used by Filter.
        /// </summary>
        public TimeIntervalType TimeScale { get; set; }
    }

    public class TimeThreshold
    {
        public int ThresholdValue { get; set; }

        public SurfTimeUnits MeasureUnit { get; set; }

        public TimeIntervalType TimeScale { get; set; }
    }

    /// <summary>
    /// Which antivirus engines scan the policy's downloads.
    /// </summary>
    public class AvEnginesSetting
    {
        public bool UseBitDefender { get; set; }

        public bool UseKaspersky { get; set; }
    }

    public class AdminNotificationInfo
    {
        public IEnumerable<string> Emails { get; set; }

        public string Message { get; set; }
    }

    public class BreacherNotificationInfo
    {
        public string Message { get; set; }
    }

    public class HitsNotificationInfo
    {
        public int HitsCount { get; set; }

        public TimeIntervalType TimeScale { get; set; }
    }

    public class ActivityLogging
    {
        public bool IsEnabled { get; set; }

        public bool IsFullUrlEnabled { get; set; }
    }

    public class ScheduleExpiry
    {
        /// <summary>
        /// Not nullable, so an unset expiry reads as DateTime.MinValue.
        /// </summary>
        public DateTime ExpireDateTime { get; set; }
    }
}
