namespace LANDETRO.WebMonitor.UI.Services.ReportSettings {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomTimeTrigger", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class CustomTimeTrigger : LANDETRO.WebMonitor.UI.Services.ReportSettings.Trigger {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan RunEveryField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan RunEvery {
            get {
                return this.RunEveryField;
            }
            set {
                if ((this.RunEveryField.Equals(value) != true)) {
                    this.RunEveryField = value;
                    this.RaisePropertyChanged("RunEvery");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DailyTrigger", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class DailyTrigger : LANDETRO.WebMonitor.UI.Services.ReportSettings.Trigger {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DaysIntervalField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DaysInterval {
            get {
                return this.DaysIntervalField;
            }
            set {
                if ((this.DaysIntervalField.Equals(value) != true)) {
                    this.DaysIntervalField = value;
                    this.RaisePropertyChanged("DaysInterval");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DateRange", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class DateRange : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime EndField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime StartField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime End {
            get {
                return this.EndField;
            }
            set {
                if ((this.EndField.Equals(value) != true)) {
                    this.EndField = value;
                    this.RaisePropertyChanged("End");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Start {
            get {
                return this.StartField;
            }
            set {
                if ((this.StartField.Equals(value) != true)) {
                    this.StartField = value;
                    this.RaisePropertyChanged("Start");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HistoryItem", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class HistoryItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime EndDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FilePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.ReportRenderFormat FormatField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime GenerationDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime StartDateField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDate {
            get {
                return this.EndDateField;
            }
            set {
                if ((this.EndDateField.Equals(value) != true)) {
                    this.EndDateField = value;
                    this.RaisePropertyChanged("EndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FilePath {
            get {
                return this.FilePathField;
            }
            set {
                if ((object.ReferenceEquals(this.FilePathField, value) != true)) {
                    this.FilePathField = value;
                    this.RaisePropertyChanged("FilePath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.ReportRenderFormat Format {
            get {
                return this.FormatField;
            }
            set {
                if ((this.FormatField.Equals(value) != true)) {
                    this.FormatField = value;
                    this.RaisePropertyChanged("Format");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime GenerationDate {
            get {
                return this.GenerationDateField;
            }
            set {
                if ((this.GenerationDateField.Equals(value) != true)) {
                    this.GenerationDateField = value;
                    this.RaisePropertyChanged("GenerationDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get {
                return this.StartDateField;
            }
            set {
                if ((this.StartDateField.Equals(value) != true)) {
                    this.StartDateField = value;
                    this.RaisePropertyChanged("StartDate");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonthlyTrigger", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class MonthlyTrigger : LANDETRO.WebMonitor.UI.Services.ReportSettings.Trigger {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DayOfMonthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.MonthsOfTheYear MonthsOfYearField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DayOfMonth {
            get {
                return this.DayOfMonthField;
            }
            set {
                if ((this.DayOfMonthField.Equals(value) != true)) {
                    this.DayOfMonthField = value;
                    this.RaisePropertyChanged("DayOfMonth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.MonthsOfTheYear MonthsOfYear {
            get {
                return this.MonthsOfYearField;
            }
            set {
                if ((this.MonthsOfYearField.Equals(value) != true)) {
                    this.MonthsOfYearField = value;
                    this.RaisePropertyChanged("MonthsOfYear");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportData", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ReportData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.ActionType ActionTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.BandwidthConstraints BandwidthConstraintsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsClonedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsFavoriteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsFilterableByContentTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<LANDETRO.WebMonitor.UI.Services.ReportSettings.Metric> MetricField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RecordSetLimitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.ReportType ReportTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.ReporterDataFilter ReporterDataFilterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.ReporterSearchDataFilter ReporterSearchDataFilterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.ScheduledSettings ScheduledSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.SortInfo SortInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string reportIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string reportTitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string templateIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string versionField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.ActionType ActionType {
            get {
                return this.ActionTypeField;
            }
            set {
                if ((this.ActionTypeField.Equals(value) != true)) {
                    this.ActionTypeField = value;
                    this.RaisePropertyChanged("ActionType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.BandwidthConstraints BandwidthConstraints {
            get {
                return this.BandwidthConstraintsField;
            }
            set {
                if ((this.BandwidthConstraintsField.Equals(value) != true)) {
                    this.BandwidthConstraintsField = value;
                    this.RaisePropertyChanged("BandwidthConstraints");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCloned {
            get {
                return this.IsClonedField;
            }
            set {
                if ((this.IsClonedField.Equals(value) != true)) {
                    this.IsClonedField = value;
                    this.RaisePropertyChanged("IsCloned");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsFavorite {
            get {
                return this.IsFavoriteField;
            }
            set {
                if ((this.IsFavoriteField.Equals(value) != true)) {
                    this.IsFavoriteField = value;
                    this.RaisePropertyChanged("IsFavorite");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsFilterableByContentType {
            get {
                return this.IsFilterableByContentTypeField;
            }
            set {
                if ((this.IsFilterableByContentTypeField.Equals(value) != true)) {
                    this.IsFilterableByContentTypeField = value;
                    this.RaisePropertyChanged("IsFilterableByContentType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<LANDETRO.WebMonitor.UI.Services.ReportSettings.Metric> Metric {
            get {
                return this.MetricField;
            }
            set {
                if ((this.MetricField.Equals(value) != true)) {
                    this.MetricField = value;
                    this.RaisePropertyChanged("Metric");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RecordSetLimit {
            get {
                return this.RecordSetLimitField;
            }
            set {
                if ((this.RecordSetLimitField.Equals(value) != true)) {
                    this.RecordSetLimitField = value;
                    this.RaisePropertyChanged("RecordSetLimit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.ReportType ReportType {
            get {
                return this.ReportTypeField;
            }
            set {
                if ((this.ReportTypeField.Equals(value) != true)) {
                    this.ReportTypeField = value;
                    this.RaisePropertyChanged("ReportType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.ReporterDataFilter ReporterDataFilter {
            get {
                return this.ReporterDataFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.ReporterDataFilterField, value) != true)) {
                    this.ReporterDataFilterField = value;
                    this.RaisePropertyChanged("ReporterDataFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.ReporterSearchDataFilter ReporterSearchDataFilter {
            get {
                return this.ReporterSearchDataFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.ReporterSearchDataFilterField, value) != true)) {
                    this.ReporterSearchDataFilterField = value;
                    this.RaisePropertyChanged("ReporterSearchDataFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.ScheduledSettings ScheduledSettings {
            get {
                return this.ScheduledSettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.ScheduledSettingsField, value) != true)) {
                    this.ScheduledSettingsField = value;
                    this.RaisePropertyChanged("ScheduledSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.SortInfo SortInfo {
            get {
                return this.SortInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.SortInfoField, value) != true)) {
                    this.SortInfoField = value;
                    this.RaisePropertyChanged("SortInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string reportId {
            get {
                return this.reportIdField;
            }
            set {
                if ((object.ReferenceEquals(this.reportIdField, value) != true)) {
                    this.reportIdField = value;
                    this.RaisePropertyChanged("reportId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string reportTitle {
            get {
                return this.reportTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.reportTitleField, value) != true)) {
                    this.reportTitleField = value;
                    this.RaisePropertyChanged("reportTitle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string templateId {
            get {
                return this.templateIdField;
            }
            set {
                if ((object.ReferenceEquals(this.templateIdField, value) != true)) {
                    this.templateIdField = value;
                    this.RaisePropertyChanged("templateId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string version {
            get {
                return this.versionField;
            }
            set {
                if ((object.ReferenceEquals(this.versionField, value) != true)) {
                    this.versionField = value;
                    this.RaisePropertyChanged("version");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportEntry", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ReportEntry : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.DateRange DateRangeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.DateRangeType DateRangeTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsClonedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsFavoriteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> LastRunField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.ReportType ReportTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.ScheduledRunType ScheduledRunTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string reportIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string reportTitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string templateIdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.DateRange DateRange {
            get {
                return this.DateRangeField;
            }
            set {
                if ((object.ReferenceEquals(this.DateRangeField, value) != true)) {
                    this.DateRangeField = value;
                    this.RaisePropertyChanged("DateRange");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.DateRangeType DateRangeType {
            get {
                return this.DateRangeTypeField;
            }
            set {
                if ((this.DateRangeTypeField.Equals(value) != true)) {
                    this.DateRangeTypeField = value;
                    this.RaisePropertyChanged("DateRangeType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCloned {
            get {
                return this.IsClonedField;
            }
            set {
                if ((this.IsClonedField.Equals(value) != true)) {
                    this.IsClonedField = value;
                    this.RaisePropertyChanged("IsCloned");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsFavorite {
            get {
                return this.IsFavoriteField;
            }
            set {
                if ((this.IsFavoriteField.Equals(value) != true)) {
                    this.IsFavoriteField = value;
                    this.RaisePropertyChanged("IsFavorite");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> LastRun {
            get {
                return this.LastRunField;
            }
            set {
                if ((this.LastRunField.Equals(value) != true)) {
                    this.LastRunField = value;
                    this.RaisePropertyChanged("LastRun");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.ReportType ReportType {
            get {
                return this.ReportTypeField;
            }
            set {
                if ((this.ReportTypeField.Equals(value) != true)) {
                    this.ReportTypeField = value;
                    this.RaisePropertyChanged("ReportType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.ScheduledRunType ScheduledRunType {
            get {
                return this.ScheduledRunTypeField;
            }
            set {
                if ((this.ScheduledRunTypeField.Equals(value) != true)) {
                    this.ScheduledRunTypeField = value;
                    this.RaisePropertyChanged("ScheduledRunType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string reportId {
            get {
                return this.reportIdField;
            }
            set {
                if ((object.ReferenceEquals(this.reportIdField, value) != true)) {
                    this.reportIdField = value;
                    this.RaisePropertyChanged("reportId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string reportTitle {
            get {
                return this.reportTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.reportTitleField, value) != true)) {
                    this.reportTitleField = value;
                    this.RaisePropertyChanged("reportTitle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string templateId {
            get {
                return this.templateIdField;
            }
            set {
                if ((object.ReferenceEquals(this.templateIdField, value) != true)) {
                    this.templateIdField = value;
                    this.RaisePropertyChanged("templateId");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportHistory", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ReportHistory : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.ReportSettings.HistoryItem> GeneratedReportsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReportIdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.ReportSettings.HistoryItem> GeneratedReports {
            get {
                return this.GeneratedReportsField;
            }
            set {
                if ((object.ReferenceEquals(this.GeneratedReportsField, value) != true)) {
                    this.GeneratedReportsField = value;
                    this.RaisePropertyChanged("GeneratedReports");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReportId {
            get {
                return this.ReportIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ReportIdField, value) != true)) {
                    this.ReportIdField = value;
                    this.RaisePropertyChanged("ReportId");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReporterBasicDataFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ReporterBasicDataFilter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.ActionType ActionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.BandwidthConstraints BandwidthConstraintsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<LANDETRO.WebMonitor.UI.Services.ReportSettings.BasicPolicyType> BasicPolicyTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> CategoryIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> DomainIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> FileTypeIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> GroupsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> PolicyIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<LANDETRO.WebMonitor.UI.Services.ReportSettings.PolicyType> PolicyTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> SiteIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> UserIdsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.ActionType Action {
            get {
                return this.ActionField;
            }
            set {
                if ((this.ActionField.Equals(value) != true)) {
                    this.ActionField = value;
                    this.RaisePropertyChanged("Action");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.BandwidthConstraints BandwidthConstraints {
            get {
                return this.BandwidthConstraintsField;
            }
            set {
                if ((this.BandwidthConstraintsField.Equals(value) != true)) {
                    this.BandwidthConstraintsField = value;
                    this.RaisePropertyChanged("BandwidthConstraints");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<LANDETRO.WebMonitor.UI.Services.ReportSettings.BasicPolicyType> BasicPolicyType {
            get {
                return this.BasicPolicyTypeField;
            }
            set {
                if ((this.BasicPolicyTypeField.Equals(value) != true)) {
                    this.BasicPolicyTypeField = value;
                    this.RaisePropertyChanged("BasicPolicyType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> CategoryIds {
            get {
                return this.CategoryIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.CategoryIdsField, value) != true)) {
                    this.CategoryIdsField = value;
                    this.RaisePropertyChanged("CategoryIds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> DomainIds {
            get {
                return this.DomainIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.DomainIdsField, value) != true)) {
                    this.DomainIdsField = value;
                    this.RaisePropertyChanged("DomainIds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> FileTypeIds {
            get {
                return this.FileTypeIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.FileTypeIdsField, value) != true)) {
                    this.FileTypeIdsField = value;
                    this.RaisePropertyChanged("FileTypeIds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> Groups {
            get {
                return this.GroupsField;
            }
            set {
                if ((object.ReferenceEquals(this.GroupsField, value) != true)) {
                    this.GroupsField = value;
                    this.RaisePropertyChanged("Groups");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> PolicyIds {
            get {
                return this.PolicyIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.PolicyIdsField, value) != true)) {
                    this.PolicyIdsField = value;
                    this.RaisePropertyChanged("PolicyIds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<LANDETRO.WebMonitor.UI.Services.ReportSettings.PolicyType> PolicyType {
            get {
                return this.PolicyTypeField;
            }
            set {
                if ((this.PolicyTypeField.Equals(value) != true)) {
                    this.PolicyTypeField = value;
                    this.RaisePropertyChanged("PolicyType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> SiteIds {
            get {
                return this.SiteIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.SiteIdsField, value) != true)) {
                    this.SiteIdsField = value;
                    this.RaisePropertyChanged("SiteIds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> UserIds {
            get {
                return this.UserIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.UserIdsField, value) != true)) {
                    this.UserIdsField = value;
                    this.RaisePropertyChanged("UserIds");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReporterBasicSearchDataFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ReporterBasicSearchDataFilter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> EngineIDsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> GroupsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> SearchTermIDsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> UserIDsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> EngineIDs {
            get {
                return this.EngineIDsField;
            }
            set {
                if ((object.ReferenceEquals(this.EngineIDsField, value) != true)) {
                    this.EngineIDsField = value;
                    this.RaisePropertyChanged("EngineIDs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> Groups {
            get {
                return this.GroupsField;
            }
            set {
                if ((object.ReferenceEquals(this.GroupsField, value) != true)) {
                    this.GroupsField = value;
                    this.RaisePropertyChanged("Groups");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> SearchTermIDs {
            get {
                return this.SearchTermIDsField;
            }
            set {
                if ((object.ReferenceEquals(this.SearchTermIDsField, value) != true)) {
                    this.SearchTermIDsField = value;
                    this.RaisePropertyChanged("SearchTermIDs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> UserIDs {
            get {
                return this.UserIDsField;
            }
            set {
                if ((object.ReferenceEquals(this.UserIDsField, value) != true)) {
                    this.UserIDsField = value;
                    this.RaisePropertyChanged("UserIDs");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReporterDataFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ReporterDataFilter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.DateRange DateRangeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.DateRangeType DateRangeTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.ReporterBasicDataFilter ExcludeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.ReporterBasicDataFilter IncludeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameFilterField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.DateRange DateRange {
            get {
                return this.DateRangeField;
            }
            set {
                if ((object.ReferenceEquals(this.DateRangeField, value) != true)) {
                    this.DateRangeField = value;
                    this.RaisePropertyChanged("DateRange");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.DateRangeType DateRangeType {
            get {
                return this.DateRangeTypeField;
            }
            set {
                if ((this.DateRangeTypeField.Equals(value) != true)) {
                    this.DateRangeTypeField = value;
                    this.RaisePropertyChanged("DateRangeType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.ReporterBasicDataFilter Exclude {
            get {
                return this.ExcludeField;
            }
            set {
                if ((object.ReferenceEquals(this.ExcludeField, value) != true)) {
                    this.ExcludeField = value;
                    this.RaisePropertyChanged("Exclude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.ReporterBasicDataFilter Include {
            get {
                return this.IncludeField;
            }
            set {
                if ((object.ReferenceEquals(this.IncludeField, value) != true)) {
                    this.IncludeField = value;
                    this.RaisePropertyChanged("Include");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NameFilter {
            get {
                return this.NameFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.NameFilterField, value) != true)) {
                    this.NameFilterField = value;
                    this.RaisePropertyChanged("NameFilter");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReporterSearchDataFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ReporterSearchDataFilter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.DateRange DateRangeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.DateRangeType DateRangeTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.ReporterBasicSearchDataFilter ExcludeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.ReporterBasicSearchDataFilter IncludeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameFilterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ShouldMatchNameFilterExactlyField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.DateRange DateRange {
            get {
                return this.DateRangeField;
            }
            set {
                if ((object.ReferenceEquals(this.DateRangeField, value) != true)) {
                    this.DateRangeField = value;
                    this.RaisePropertyChanged("DateRange");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.DateRangeType DateRangeType {
            get {
                return this.DateRangeTypeField;
            }
            set {
                if ((this.DateRangeTypeField.Equals(value) != true)) {
                    this.DateRangeTypeField = value;
                    this.RaisePropertyChanged("DateRangeType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.ReporterBasicSearchDataFilter Exclude {
            get {
                return this.ExcludeField;
            }
            set {
                if ((object.ReferenceEquals(this.ExcludeField, value) != true)) {
                    this.ExcludeField = value;
                    this.RaisePropertyChanged("Exclude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.ReporterBasicSearchDataFilter Include {
            get {
                return this.IncludeField;
            }
            set {
                if ((object.ReferenceEquals(this.IncludeField, value) != true)) {
                    this.IncludeField = value;
                    this.RaisePropertyChanged("Include");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NameFilter {
            get {
                return this.NameFilterField;
            }
            set {
                if ((object.ReferenceEquals(this.NameFilterField, value) != true)) {
                    this.NameFilterField = value;
                    this.RaisePropertyChanged("NameFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ShouldMatchNameFilterExactly {
            get {
                return this.ShouldMatchNameFilterExactlyField;
            }
            set {
                if ((this.ShouldMatchNameFilterExactlyField.Equals(value) != true)) {
                    this.ShouldMatchNameFilterExactlyField = value;
                    this.RaisePropertyChanged("ShouldMatchNameFilterExactly");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduleReportDistribution", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ScheduleReportDistribution : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.ReportRenderFormat SchedulerFormatField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> emailRecepientsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool enabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string exportPathField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.ReportRenderFormat SchedulerFormat {
            get {
                return this.SchedulerFormatField;
            }
            set {
                if ((this.SchedulerFormatField.Equals(value) != true)) {
                    this.SchedulerFormatField = value;
                    this.RaisePropertyChanged("SchedulerFormat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> emailRecepients {
            get {
                return this.emailRecepientsField;
            }
            set {
                if ((object.ReferenceEquals(this.emailRecepientsField, value) != true)) {
                    this.emailRecepientsField = value;
                    this.RaisePropertyChanged("emailRecepients");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                if ((this.enabledField.Equals(value) != true)) {
                    this.enabledField = value;
                    this.RaisePropertyChanged("enabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string exportPath {
            get {
                return this.exportPathField;
            }
            set {
                if ((object.ReferenceEquals(this.exportPathField, value) != true)) {
                    this.exportPathField = value;
                    this.RaisePropertyChanged("exportPath");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduledSettings", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ScheduledSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.CustomTimeTrigger CustomTimeTriggerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.DailyTrigger DailyTriggerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.MonthlyTrigger MonthlyTriggerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> RepeatEndsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.ReportSettings.ScheduleReportDistribution> ScheduleReportDistributionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.Trigger TriggerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.WeeklyTrigger WeeklyTriggerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool enabledField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.CustomTimeTrigger CustomTimeTrigger {
            get {
                return this.CustomTimeTriggerField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomTimeTriggerField, value) != true)) {
                    this.CustomTimeTriggerField = value;
                    this.RaisePropertyChanged("CustomTimeTrigger");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.DailyTrigger DailyTrigger {
            get {
                return this.DailyTriggerField;
            }
            set {
                if ((object.ReferenceEquals(this.DailyTriggerField, value) != true)) {
                    this.DailyTriggerField = value;
                    this.RaisePropertyChanged("DailyTrigger");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.MonthlyTrigger MonthlyTrigger {
            get {
                return this.MonthlyTriggerField;
            }
            set {
                if ((object.ReferenceEquals(this.MonthlyTriggerField, value) != true)) {
                    this.MonthlyTriggerField = value;
                    this.RaisePropertyChanged("MonthlyTrigger");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> RepeatEnds {
            get {
                return this.RepeatEndsField;
            }
            set {
                if ((this.RepeatEndsField.Equals(value) != true)) {
                    this.RepeatEndsField = value;
                    this.RaisePropertyChanged("RepeatEnds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.ReportSettings.ScheduleReportDistribution> ScheduleReportDistributions {
            get {
                return this.ScheduleReportDistributionsField;
            }
            set {
                if ((object.ReferenceEquals(this.ScheduleReportDistributionsField, value) != true)) {
                    this.ScheduleReportDistributionsField = value;
                    this.RaisePropertyChanged("ScheduleReportDistributions");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.Trigger Trigger {
            get {
                return this.TriggerField;
            }
            set {
                if ((object.ReferenceEquals(this.TriggerField, value) != true)) {
                    this.TriggerField = value;
                    this.RaisePropertyChanged("Trigger");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.WeeklyTrigger WeeklyTrigger {
            get {
                return this.WeeklyTriggerField;
            }
            set {
                if ((object.ReferenceEquals(this.WeeklyTriggerField, value) != true)) {
                    this.WeeklyTriggerField = value;
                    this.RaisePropertyChanged("WeeklyTrigger");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                if ((this.enabledField.Equals(value) != true)) {
                    this.enabledField = value;
                    this.RaisePropertyChanged("enabled");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SortInfo", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class SortInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.SortColumns SortColumnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.SortOrder SortDirectionField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.SortColumns SortColumn {
            get {
                return this.SortColumnField;
            }
            set {
                if ((this.SortColumnField.Equals(value) != true)) {
                    this.SortColumnField = value;
                    this.RaisePropertyChanged("SortColumn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.SortOrder SortDirection {
            get {
                return this.SortDirectionField;
            }
            set {
                if ((this.SortDirectionField.Equals(value) != true)) {
                    this.SortDirectionField = value;
                    this.RaisePropertyChanged("SortDirection");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Trigger", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class Trigger : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ExpireAtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime RunAtField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ExpireAt {
            get {
                return this.ExpireAtField;
            }
            set {
                if ((this.ExpireAtField.Equals(value) != true)) {
                    this.ExpireAtField = value;
                    this.RaisePropertyChanged("ExpireAt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RunAt {
            get {
                return this.RunAtField;
            }
            set {
                if ((this.RunAtField.Equals(value) != true)) {
                    this.RunAtField = value;
                    this.RaisePropertyChanged("RunAt");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WeeklyTrigger", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class WeeklyTrigger : LANDETRO.WebMonitor.UI.Services.ReportSettings.Trigger {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ReportSettings.DaysOfTheWeek DaysOfWeekField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WeeksIntervalField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ReportSettings.DaysOfTheWeek DaysOfWeek {
            get {
                return this.DaysOfWeekField;
            }
            set {
                if ((this.DaysOfWeekField.Equals(value) != true)) {
                    this.DaysOfWeekField = value;
                    this.RaisePropertyChanged("DaysOfWeek");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WeeksInterval {
            get {
                return this.WeeksIntervalField;
            }
            set {
                if ((this.WeeksIntervalField.Equals(value) != true)) {
                    this.WeeksIntervalField = value;
                    this.RaisePropertyChanged("WeeksInterval");
                }
            }
        }
    }
}
