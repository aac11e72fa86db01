namespace LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    /// <summary>
    /// Bandwith data units.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "BandwithDataUnits", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BandwithDataUnits : int
    {
        [System.Runtime.Serialization.EnumMember]
        KB = 0,

        [System.Runtime.Serialization.EnumMember]
        MB = 1,

        [System.Runtime.Serialization.EnumMember]
        GB = 2,
    }

    /// <summary>
    /// Final action for a rule.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "FinalAction", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum FinalAction : int
    {
        /// <summary>
        /// No action.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        None = 0,

        /// <summary>
        /// Allow content.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Allow = 1,

        /// <summary>
        /// Block content.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Block = 2,

        /// <summary>
        /// Warn user.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Warn = 3,
    }

    /// <summary>
    /// Time intervals to specify maximum allowed hits per time interval. 
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "HitsTimeInterval", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum HitsTimeInterval : int
    {
        [System.Runtime.Serialization.EnumMember]
        Minute = 0,

        [System.Runtime.Serialization.EnumMember]
        Hour = 1,

        [System.Runtime.Serialization.EnumMember]
        Day = 2,

        [System.Runtime.Serialization.EnumMember]
        Week = 3,

        [System.Runtime.Serialization.EnumMember]
        Month = 4,
    }

    /// <summary>
    /// Remote Rules Settings Service for LANDETRO WebMonitor
    /// Service Type Implemented: WebServices
    /// Protocols Used: Windows Communication Foundation (WCF)
    /// Exposed Interface(s): IRemoteRulesSettingsService
    /// Service Application Namespace: http://tempuri.org/
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RemoteRulesSettings.IRemoteRulesSettingsService")]
    public interface IRemoteRulesSettingsService
    {
        /// <summary>
        /// Gets the rules.
        /// </summary>
        /// <returns>List of rules. </returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IRemoteRulesSettingsService/GetRules", ReplyAction = "http://tempuri.org/IRemoteRulesSettingsService/GetRulesResponse")]
        System.Collections.Generic.List<RemoteRule> GetRules();

        /// <summary>
        /// Gets the rule by id.
        /// </summary>
        /// <param name="id">The rule id.</param>
        /// <returns>Rule. </returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IRemoteRulesSettingsService/GetRuleById", ReplyAction = "http://tempuri.org/IRemoteRulesSettingsService/GetRuleByIdResponse")]
        RemoteRule GetRuleById(Guid id);

        /// <summary>
        /// Deletes the rule.
        /// </summary>
        /// <param name="id">The rule id.</param>
        /// <returns>True if rule was deleted, false otherwise. </returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IRemoteRulesSettingsService/DeleteRule", ReplyAction = "http://tempuri.org/IRemoteRulesSettingsService/DeleteRuleResponse")]
        bool DeleteRule(Guid id);

        /// <summary>
        /// Updates the rule.
        /// </summary>
        /// <param name="rule">The rule.</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IRemoteRulesSettingsService/AddOrUpdateRule", ReplyAction = "http://tempuri.org/IRemoteRulesSettingsService/AddOrUpdateRuleResponse")]
        void AddOrUpdateRule(RemoteRule rule);

        /// <summary>
        /// Gets the rules info.
        /// </summary>
        /// <returns>List of rules information. </returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IRemoteRulesSettingsService/GetRulesInfo", ReplyAction = "http://tempuri.org/IRemoteRulesSettingsService/GetRulesInfoResponse")]
        System.Collections.Generic.List<RuleInfo> GetRulesInfo();

        /// <summary>
        /// Method use to reorder rules
        /// </summary>
        /// <param name="rulesIds">The rules ids.</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IRemoteRulesSettingsService/ReorderRules", ReplyAction = "http://tempuri.org/IRemoteRulesSettingsService/ReorderRulesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.RulesOutOfDateFault), Action = "http://tempuri.org/IRemoteRulesSettingsService/ReorderRulesRulesOutOfDateFaultFault" +
            "", Name = "RulesOutOfDateFault", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
        void ReorderRules(System.Collections.Generic.List<Guid> rulesIds);

        /// <summary>
        /// Gets the rules summary.
        /// </summary>
        /// <returns>List of filtering rules summaries. </returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IRemoteRulesSettingsService/GetRulesSummary", ReplyAction = "http://tempuri.org/IRemoteRulesSettingsService/GetRulesSummaryResponse")]
        System.Collections.Generic.List<FilterRuleSummary> GetRulesSummary();
    }

    /// <summary>
    /// Rule Behaviors.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "RuleBehavior", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum RuleBehavior : int
    {
        /// <summary>
        /// Regular rule. 
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Regular = 0,

        /// <summary>
        /// Default rule.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Default = 1,

        /// <summary>
        /// AlwaysAllow rule.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        AlwaysAllow = 2,

        /// <summary>
        /// AlwaysBlock rule.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        AlwaysBlock = 3,
    }

    /// <summary>
    /// Surf time units.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "SurfTimeUnits", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SurfTimeUnits : int
    {
        [System.Runtime.Serialization.EnumMember]
        Minutes = 0,

        [System.Runtime.Serialization.EnumMember]
        Hours = 1,
    }

    /// <summary>
    /// Time interval types.
    /// Used to specify the time interval for which you want to enforce a limit to surfing time.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "TimeIntervalType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum TimeIntervalType : int
    {
        [System.Runtime.Serialization.EnumMember]
        Hourly = 0,

        [System.Runtime.Serialization.EnumMember]
        Daily = 1,

        [System.Runtime.Serialization.EnumMember]
        Weekly = 2,

        [System.Runtime.Serialization.EnumMember]
        Monthly = 3,
    }
}
