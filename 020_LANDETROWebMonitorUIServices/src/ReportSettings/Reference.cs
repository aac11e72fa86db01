    #pragma warning disable 1591

    namespace LANDETRO.WebMonitor.UI.Services.ReportSettings {
        using System.Runtime.Serialization;
        using System;
        
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="ActionType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        [System.FlagsAttribute()]
        public enum ActionType : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            None = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Allowed = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Blocked = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Limited = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Warned = 8,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            WarnedAndContinue = 16,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            All = 32,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AllBlocked = 64,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="BandwidthConstraints", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum BandwidthConstraints : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            NoConstraints = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DownloadOnly = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UploadOnly = 2,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="BasicPolicyType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum BasicPolicyType : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Antiphishing = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DownloadControl = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            WebFiltering = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ScanEngines = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Blacklist = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            WebBrowsing = 5,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            InstantMessaging = 6,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            StreamingMedia = 7,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GaldeRel = 8,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="DateRangeType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum DateRangeType : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Custom = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Today = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Yesterday = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ThisWeek = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LastWeek = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ThisMonth = 5,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LastMonth = 6,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="DaysOfTheWeek", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        [System.FlagsAttribute()]
        public enum DaysOfTheWeek : short {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Sunday = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Monday = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Tuesday = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Wednesday = 8,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Thursday = 16,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Friday = 32,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Saturday = 64,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AllDays = 127,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="Metric", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum Metric : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Hits = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BlockedHits = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Bandwidth = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Download = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Upload = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SurfTime = 5,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="MonthsOfTheYear", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        [System.FlagsAttribute()]
        public enum MonthsOfTheYear : short {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            January = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            February = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            March = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            April = 8,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            May = 16,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            June = 32,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            July = 64,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            August = 128,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            September = 256,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            October = 512,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            November = 1024,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            December = 2048,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AllMonths = 4095,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="PolicyType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum PolicyType : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Filter = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Security = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Download = 2,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="ReportRenderFormat", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum ReportRenderFormat : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            None = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Excel = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PDF = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Word = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Image = 4,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="ReportType", Namespace="http://schemas.datacontract.org/2004/07/BeldaTia.Common")]
        public enum ReportType : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Bandwidth = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Activity = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Security = 2,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="ScheduledRunType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum ScheduledRunType : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            No = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            RunOnce = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Daily = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Weekly = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Monthly = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Yearly = 5,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="SortColumns", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum SortColumns : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ID = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Name = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Time = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            User = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            IP = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Bandwidth = 5,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Downloaded = 6,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Uploaded = 7,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SurfTime = 8,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            HitsCount = 9,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UsersCount = 10,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BlockedHitsCount = 11,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SitesAccessedCount = 12,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Policy = 13,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PoliciesCount = 14,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyType = 15,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BasicPolicyType = 16,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyTypeFiltered = 17,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyTypeSecurity = 18,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyTypeDownload = 19,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyAction = 20,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyActionBlocked = 21,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyActionLimited = 22,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PolicyActionWarned = 23,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            InfectedCount = 24,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            MaliciousCount = 25,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PhishingCount = 26,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ReputationIndex = 27,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            URL = 28,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Datastamp = 29,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Quarantined = 30,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Security = 31,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Filter = 32,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Download = 33,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            VirusName = 34,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            StartTime = 35,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="SortOrder", Namespace="http://www.landetro.com/WebMonitor/Services/")]
        public enum SortOrder : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SortDefault = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SortAscending = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SortDescending = 2,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="ReportSettings.IReportSettingsService")]
        public interface IReportSettingsService {
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/GetReportEntries", ReplyAction="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/GetReportEntriesRespo" +
                "nse")]
            System.Collections.Generic.List<ReportEntry> GetReportEntries();
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/AddReport", ReplyAction="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/AddReportResponse")]
            bool AddReport(ReportData reportData, bool isCallFromXmlGenerator);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/UpdateReport", ReplyAction="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/UpdateReportResp" +
                "onse")]
            bool UpdateReport(ReportData reportData);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/RemoveReport", ReplyAction="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/RemoveReportRespo" +
                "nse")]
            bool RemoveReport(string reportId);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/GetReportData", ReplyAction="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/GetReportDataRespon" +
                "se")]
            ReportData GetReportData(string reportId);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/SetFavorite", ReplyAction="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/SetFavoriteResponse" +
                "")]
            bool SetFavorite(string reportId, bool favorite);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/GetReportHistory", ReplyAction="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/GetReportHistoryRes" +
                "ponse")]
            ReportHistory GetReportHistory(string reportId);
            
            [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/AddReportHistoryItem", ReplyAction="http://www.landetro.com/WebMonitor/Services/IReportSettingsService/AddReportHistoryItem" +
                "Response")]
            void AddReportHistoryItem(string reportId, HistoryItem historyItem);
        }
    }

    #pragma warning restore 1591
