/*
 * Rule contracts: RuleInfo is the summary of a rule, and Rule extends GenericRule with sources,
 * file types, AV filters, a threshold, a version and a list of actions. The actions form a class
 * tree under ExecutableAction. The file also holds settings for the security engines, data for the
 * notifications center, and two exception types plus a fault contract, named for rules that are
 * out of date or not valid. Most members carry an explicit Order, which fixes their place on the
 * wire; members that share an Order are written alphabetically.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class RuleInfo
    {
        [DataMember( Order = 0 )]
        public Guid Id { get; set; }

        [DataMember( Order = 1 )]
        public string Name { get; set; }

        [DataMember( Order = 2 )]
        public int Priority { get; set; }

        [DataMember( Order = 3 )]
        public string Description { get; set; }

        [DataMember( Order = 4 )]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Behavior is a field among properties; EmitDefaultValue = true writes it even when it
        /// holds its default value.
        /// </summary>
        [DataMember( Order = 5, EmitDefaultValue = true )]
        public RuleBehavior Behavior;

        [DataMember( Order = 6 )]
        public DateTime LastModified { get; set; }
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class ExtendedRuleInfo : RuleInfo
    {
        /// <summary>
        /// Derived members are written after all base members, so IsExpired comes after
        /// LastModified despite its Order 0.
        /// </summary>
        [DataMember( Order = 0 )]
        public Boolean IsExpired { get; set; }
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class Rule : GenericRule
    {
        [DataMember( Order = 0 )]
        public List<SourceFilter> Source { get; set; }

        [DataMember( Order = 1 )]
        public List<FileTypeFilter> FileTypes { get; set; }

        [DataMember( Order = 2 )]
        public AVScanning AVFilters { get; set; }

        [DataMember( Order = 3 )]
        public Threshold Threshold { get; set; }

        [DataMember( Order = 4 )]
        public long Version { get; set; }

        [DataMember( Order = 5 )]
        public List<ExecutableAction> Actions { get; set; }
    }

    /// <summary>
    /// Carries no message or data; only its type signals the condition.
    /// </summary>
    [Serializable]
    public class RulesOutOfDateException : Exception
    {
    }

    [Serializable]
    public class InvalidRuleException : Exception
    {
        public InvalidRuleException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// An empty contract; only its type carries information.
    /// </summary>
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class RulesOutOfDateFault
    {
        
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class TimeInterval
    {
        [DataMember( Order = 0 )]
        public DateTime Start;

        [DataMember( Order = 1 )]
        public DateTime End;
    }

    /// <summary>
    /// Lets the serializer accept these four subclasses wherever an ExecutableAction is declared,
    /// as in Rule.Actions; any other subclass must be made known to it by other means.
    /// </summary>
    [KnownType( typeof( QueryUpdateAction ) )]
    [KnownType( typeof( LogAction ) )]
    [KnownType( typeof( AlertAction ) )]
    [KnownType( typeof( LicenseExceptionAction ) )]
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class ExecutableAction
    {
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class AlertAction : ExecutableAction
    {
        /// <summary>
        /// The hit count that goes with TimeInterval, like the Count and Interval pair in
        /// HitsThreshold.
        /// </summary>
        [DataMember( Order = 0 )]
        public int HitsThreshold;

        /// <summary>
        /// Shares Order 1 with BreacherMessage, so the two are ordered by name and BreacherMessage
        /// is written before TimeInterval.
        /// </summary>
        [DataMember( Order = 1 )]
        public HitsTimeInterval TimeInterval;

        [DataMember( Order = 1 )]
        public string BreacherMessage;

        [DataMember( Order = 2 )]
        public string AdministratorMessage;

        [DataMember( Order = 3 )]
        public List<String> AdministratorsEmails;

        [DataMember( Order = 4 )]
        public Boolean SendNotificationCenterAlert;
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class LogAction : ExecutableAction
    {
        [DataMember]
        public bool LogFullUrl;
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class QueryUpdateAction : ExecutableAction
    {
        [DataMember( Order = 0 )]
        public string ParameterName;

        [DataMember( Order = 1 )]
        public string ParameterValue;
    }

    /// <summary>
    /// Like the two actions after it, declares no members; the action type alone is its content.
    /// </summary>
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class LicenseExceptionAction : ExecutableAction
    {

    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class BlockAnonymousLogonAction : ExecutableAction
    {

    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class UrlApprovalRequestAction : ExecutableAction
    {
         
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class NotificationsCenterData
    {
        /// <summary>
        /// Written before the list because its Order is lower.
        /// </summary>
        [DataMember( Order = 0 )]
        public DateTime ExpiresAt;

        [DataMember( Order = 1 )]
        public List<AccessApprovalAlertData> AccessApprovalAlerts { get; set; }
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class AccessApprovalAlertData
    {
        [DataMember( Order = 0 )]
        public String Username;

        [DataMember( Order = 1 )]
        public String Domain;

        [DataMember( Order = 2 )]
        public Int64 AlertID;
    }

    /// <summary>
    /// Groups the engine switches with nested Kaspersky and WebGrade settings and a Version,
    /// written in Order 0 to 5.
    /// </summary>
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class SecurityEnginesSettings
    {
        [DataMember( Order = 0 )]
        public Boolean IsBitDefenderEnabled { get; set; }

        [DataMember( Order = 1 )]
        public Boolean IsAntiPhishingEnabled { get; set; }

        [DataMember( Order = 2 )]
        public Boolean IsGaldeRelEnabled { get; set; }

        [DataMember( Order = 3 )]
        public KasperskySettings KasperskySettings { get; set; }

        [DataMember( Order = 4 )]
        public WebGradeSettings WebGradeSettings { get; set; }

        [DataMember( Order = 5 )]
        public int Version { get; set; }
    }

    /// <summary>
    /// Four separate switches: the three Block flags are kept apart from IsKasperskyEnabled and are
    /// not tied to it here.
    /// </summary>
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class KasperskySettings
    {
        [DataMember( Order = 0 )]
        public Boolean IsKasperskyEnabled { get; set; }

        [DataMember( Order = 1 )]
        public Boolean BlockSuspicious { get; set; }

        [DataMember( Order = 2 )]
        public Boolean BlockCorrupted { get; set; }

        [DataMember( Order = 3 )]
        public Boolean BlockPasswordProtected { get; set; }
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class WebGradeSettings
    {
        [DataMember( Order = 0 )]
        public Boolean IsWebGradeEnabled { get; set; }

        [DataMember( Order = 1 )]
        public Boolean IsOnlineLookupEnabled { get; set; }
    }
}
