namespace LANDETRO.WebMonitor.UI.Services.AutoUpdate {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StatusMessage", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum StatusMessage : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DownloadInProgress = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DownloadFinished = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DownloadFailed = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DownloadCanceled = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DownloadNotStarted = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ApplyingPatch = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpToDate = 6,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="AutoUpdate.IAutoUpdateService")]
    public interface IAutoUpdateService {
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/StartUpdateForEngine")]
        void StartUpdateForEngine(LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType engineType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/GetUpdateStatus", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/GetUpdateStatusResponse")]
        LANDETRO.WebMonitor.UI.Services.AutoUpdate.UpdateStatus GetUpdateStatus(LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType engineType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/CancelUpdateForEngine", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/CancelUpdateForEngineResp" +
            "onse")]
        void CancelUpdateForEngine(LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType engineType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/GetAutoUpdateSettings", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/GetAutoUpdateSettingsRespo" +
            "nse")]
        LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineSettings GetAutoUpdateSettings(LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType engineType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/SetAutoUpdateSettings", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/SetAutoUpdateSettingsResp" +
            "onse")]
        bool SetAutoUpdateSettings(LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType engineType, LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/GetAutoUpdateEngineData", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/GetAutoUpdateEngineDataRespon" +
            "se")]
        LANDETRO.WebMonitor.UI.Services.AutoUpdate.AutoUpdateEngineData GetAutoUpdateEngineData(LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType engineType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/GetNotifySuccessfulUpdatesForSecEngines", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/GetNotifySuccessfulUp" +
            "datesForSecEnginesResponse")]
        bool GetNotifySuccessfulUpdatesForSecEngines();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/SetNotifySuccessfulUpdatesForSecEngines", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/SetNotifySuccessfulUp" +
            "datesForSecEnginesResponse")]
        bool SetNotifySuccessfulUpdatesForSecEngines(bool enabled);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/GetNotifySuccessfulUpdatesForWebgrade", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/GetNotifySuccessfulUp" +
            "datesForWebgradeResponse")]
        bool GetNotifySuccessfulUpdatesForWebgrade();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/SetNotifySuccessfulUpdatesForWebgrade", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/SetNotifySuccessfulUp" +
            "datesForWebgradeResponse")]
        bool SetNotifySuccessfulUpdatesForWebgrade(bool state);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/SetNotifySuccessfulAppliedPatches", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/SetNotifySuccessfulAp" +
            "pliedPatchesResponse")]
        bool SetNotifySuccessfulAppliedPatches(bool enabled);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/GetNotifySuccessfulAppliedPatches", ReplyAction="http://www.landetro.com/WebMonitor/Services/IAutoUpdateService/GetNotifySuccessfulAp" +
            "pliedPatchesResponse")]
        bool GetNotifySuccessfulAppliedPatches();
    }
}

namespace LANDETRO.WebMonitor.UI.Services.ConnectionService {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WebSessionStatus", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum WebSessionStatus : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReceivingFromClient = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WaitingForServerResponse = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReceivingFromServer = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Completed = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Terminated = 4,
    }
}

namespace LANDETRO.WebMonitor.UI.Services.Dal {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AlertType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.FlagsAttribute()]
    public enum AlertType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Information = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Warning = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Critical = 8,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessRequest = 16,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 1024,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum DataType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Applications = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebSites = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SecurityType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum SecurityType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Malicious = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Infected = 1,
    }
}

namespace LANDETRO.WebMonitor.UI.Services.DataImporter {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthentificationType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum AuthentificationType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WindowsAuthentification = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQLServerAuthentification = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirebirdAuthentification = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataImporterStatusType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum DataImporterStatusType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotStarted = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InProgress = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Finished = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Canceled = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ErrorOccured = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateSurfTime = 5,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataImporterType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum DataImporterType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        From2009 = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        From2011 = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        From2011R3 = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        From2012 = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        From2013 = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        From2015 = 5,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DatabaseType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum DatabaseType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Firebird = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MsSql = 1,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="DataImporter.IDataImporterService")]
    public interface IDataImporterService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataImporterService/StartJob", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataImporterService/StartJobResponse")]
        int StartJob(LANDETRO.WebMonitor.UI.Services.DataImporter.DataImporterSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataImporterService/StopJob", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataImporterService/StopJobResponse")]
        void StopJob(int jobId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataImporterService/GetJobProgress", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataImporterService/GetJobProgressResponse" +
            "")]
        LANDETRO.WebMonitor.UI.Services.DataImporter.DataImporterProgress GetJobProgress(int jobId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataImporterService/IsAnyJobPending", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataImporterService/IsAnyJobPendingRespon" +
            "se")]
        bool IsAnyJobPending();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDataImporterService/IsDbSourceSameAsDestination", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDataImporterService/IsDbSourceSameAsDest" +
            "inationResponse")]
        bool IsDbSourceSameAsDestination(LANDETRO.WebMonitor.UI.Services.DataImporter.DatabaseSettings settings);
    }
}

namespace LANDETRO.WebMonitor.UI.Services.DownloadCacheMaintainer {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="DownloadCacheMaintainer.IDownloadCacheMaintainerService")]
    public interface IDownloadCacheMaintainerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IDownloadCacheMaintainerService/EraseCachedFil" +
            "e", ReplyAction="http://www.landetro.com/WebMonitor/Services/IDownloadCacheMaintainerService/EraseCachedFileResponse" +
            "")]
        void EraseCachedFile(string file);
    }
}

namespace LANDETRO.WebMonitor.UI.Services.FileTypeSettings {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FileTypeSettings.IFileTypeSettingsService")]
    public interface IFileTypeSettingsService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileTypeSettingsService/ListAvailablePredefinedFileTyp" +
            "es", ReplyAction="http://tempuri.org/IFileTypeSettingsService/ListAvailablePredefinedFileTypesResponse")]
        LANDETRO.WebMonitor.UI.Services.FileTypeSettings.FileType[] ListAvailablePredefinedFileTypes();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileTypeSettingsService/GetScanningFileCategories", ReplyAction="http://tempuri.org/IFileTypeSettingsService/GetScanningFileCategoriesResponse")]
        LANDETRO.WebMonitor.UI.Services.FileTypeSettings.FileTypeCategoryList GetScanningFileCategories();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileTypeSettingsService/AddOrUpdateCustomFileType", ReplyAction="http://tempuri.org/IFileTypeSettingsService/AddOrUpdateCustomFileTypeRespons" +
            "e")]
        void AddOrUpdateCustomFileType(LANDETRO.WebMonitor.UI.Services.FileTypeSettings.FileType fileType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileTypeSettingsService/GetCustomFileTypes", ReplyAction="http://tempuri.org/IFileTypeSettingsService/GetCustomFileTypesResponse")]
        LANDETRO.WebMonitor.UI.Services.FileTypeSettings.FileType[] GetCustomFileTypes();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileTypeSettingsService/GetCustomFileType", ReplyAction="http://tempuri.org/IFileTypeSettingsService/GetCustomFileTypeResponse")]
        LANDETRO.WebMonitor.UI.Services.FileTypeSettings.FileType GetCustomFileType(int id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFileTypeSettingsService/DeleteCustomFileType", ReplyAction="http://tempuri.org/IFileTypeSettingsService/DeleteCustomFileTypeResponse" +
            "")]
        void DeleteCustomFileType(int id);
    }
}

namespace LANDETRO.WebMonitor.UI.Services.FilterRuleSettings {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BandwithDataUnits", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum BandwithDataUnits : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KB = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MB = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GB = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FinalAction", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum FinalAction : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Allow = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Block = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Warn = 3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HitsTimeInterval", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum HitsTimeInterval : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Minute = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hour = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Day = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Week = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Month = 4,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FilterRuleSettings.IFilterRulesSettingsService")]
    public interface IFilterRulesSettingsService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFilterRulesSettingsService/GetRules", ReplyAction="http://tempuri.org/IFilterRulesSettingsService/GetRulesResponse")]
        System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Rule> GetRules();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFilterRulesSettingsService/GetRuleById", ReplyAction="http://tempuri.org/IFilterRulesSettingsService/GetRuleByIdResponse")]
        LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Rule GetRuleById(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFilterRulesSettingsService/DeleteRule", ReplyAction="http://tempuri.org/IFilterRulesSettingsService/DeleteRuleResponse")]
        bool DeleteRule(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFilterRulesSettingsService/AddOrUpdateRule", ReplyAction="http://tempuri.org/IFilterRulesSettingsService/AddOrUpdateRuleResponse")]
        void AddOrUpdateRule(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Rule rule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFilterRulesSettingsService/GetRulesInfo", ReplyAction="http://tempuri.org/IFilterRulesSettingsService/GetRulesInfoResponse")]
        System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ExtendedRuleInfo> GetRulesInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFilterRulesSettingsService/GetWebsiteContentCategories", ReplyAction="http://tempuri.org/IFilterRulesSettingsService/GetWebsiteContentCategoriesRespo" +
            "nse")]
        System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.CategoryType> GetWebsiteContentCategories();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFilterRulesSettingsService/ReorderRules", ReplyAction="http://tempuri.org/IFilterRulesSettingsService/ReorderRulesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.RulesOutOfDateFault), Action="http://tempuri.org/IFilterRulesSettingsService/ReorderRulesRulesOutOfDateFaultFault" +
            "", Name="RulesOutOfDateFault", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        void ReorderRules(System.Collections.Generic.List<System.Guid> rulesIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFilterRulesSettingsService/AddOrUpdateLicenseExcepted", ReplyAction="http://tempuri.org/IFilterRulesSettingsService/AddOrUpdateLicenseExceptedRespo" +
            "nse")]
        void AddOrUpdateLicenseExcepted(System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SourceFilter> sourceFilter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFilterRulesSettingsService/GetLicenseExceptedRule", ReplyAction="http://tempuri.org/IFilterRulesSettingsService/GetLicenseExceptedRuleResponse" +
            "")]
        LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Rule GetLicenseExceptedRule();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFilterRulesSettingsService/GetRulesSummary", ReplyAction="http://tempuri.org/IFilterRulesSettingsService/GetRulesSummaryResponse")]
        System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.FilterRuleSummary> GetRulesSummary();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFilterRulesSettingsService/AddTemporaryRule", ReplyAction="http://tempuri.org/IFilterRulesSettingsService/AddTemporaryRuleResponse")]
        void AddTemporaryRule(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Rule rule);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFilterRulesSettingsService/UpdatePoliciesTimeStamp", ReplyAction="http://tempuri.org/IFilterRulesSettingsService/UpdatePoliciesTimeStampRespons" +
            "e")]
        void UpdatePoliciesTimeStamp();
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InetDirection", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum InetDirection : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Download = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Upload = 2,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RuleBehavior", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum RuleBehavior : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Regular = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlwaysAllow = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlwaysBlock = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TemporaryAllow = 4,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SurfTimeUnits", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum SurfTimeUnits : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Minutes = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hours = 1,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TimeIntervalType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum TimeIntervalType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hourly = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Daily = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Weekly = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Monthly = 3,
    }
}

namespace LANDETRO.WebMonitor.UI.Services.GeneralSettings {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SmtpServiceName", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum SmtpServiceName : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Google = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Yahoo = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hotmail = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Custom = 3,
    }
}

namespace LANDETRO.WebMonitor.UI.Services.JustInTime {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TopCriteria", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum TopCriteria : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Users = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebApplications = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebCategories = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TopMetric", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum TopMetric : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ByUsers = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ByBandwidth = 1,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="JustInTime.IJustInTimeService")]
    public interface IJustInTimeService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/GetBandwidthDataInfo", ReplyAction="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/GetBandwidthDataInfoRes" +
            "ponse")]
        LANDETRO.WebMonitor.UI.Services.JustInTime.BandwidthDataInfo GetBandwidthDataInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/GetWebSessionsCount", ReplyAction="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/GetWebSessionsCountRespons" +
            "e")]
        LANDETRO.WebMonitor.UI.Services.JustInTime.WebSessionsCount GetWebSessionsCount();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/GetMonitoredUsers", ReplyAction="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/GetMonitoredUsersResponse")]
        long GetMonitoredUsers();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/GetTop", ReplyAction="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/GetTopResponse")]
        LANDETRO.WebMonitor.UI.Services.JustInTime.TopInfo GetTop(LANDETRO.WebMonitor.UI.Services.JustInTime.TopCriteria criteria, LANDETRO.WebMonitor.UI.Services.JustInTime.TopMetric metric);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/GetTopBlockingRules", ReplyAction="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/GetTopBlockingRulesRes" +
            "ponse")]
        LANDETRO.WebMonitor.UI.Services.JustInTime.TopFilterRules GetTopBlockingRules();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/GetWebSecurityStatus", ReplyAction="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/GetWebSecurityStatusRes" +
            "ponse")]
        LANDETRO.WebMonitor.UI.Services.JustInTime.SecurityStatus GetWebSecurityStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/SetTopCount", ReplyAction="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/SetTopCountResponse" +
            "")]
        void SetTopCount(int count);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/GetLicensedUsers", ReplyAction="http://www.landetro.com/WebMonitor/Services/IJustInTimeService/GetLicensedUsersResp" +
            "onse")]
        LANDETRO.WebMonitor.UI.Services.JustInTime.LicensedEntityData[] GetLicensedUsers();
    }
}

namespace LANDETRO.WebMonitor.UI.Services.Licensing {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Edition", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum Edition : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotAvailable = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebFiltering = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebSecurity = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unified = 3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EngineType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum EngineType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BitDefender = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AntiPhishing = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Kaspersky = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GaldeRel = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Categorization = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PatchFiles = 6,
    }
}
