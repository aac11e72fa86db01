namespace LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BrowsingPolicyTimePeriod", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum BrowsingPolicyTimePeriod : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Day = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Week = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Month = 2,
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PageInfo", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class PageInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RecordCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int StartRecordField;
        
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
        public int RecordCount {
            get {
                return this.RecordCountField;
            }
            set {
                if ((this.RecordCountField.Equals(value) != true)) {
                    this.RecordCountField = value;
                    this.RaisePropertyChanged("RecordCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int StartRecord {
            get {
                return this.StartRecordField;
            }
            set {
                if ((this.StartRecordField.Equals(value) != true)) {
                    this.StartRecordField = value;
                    this.RaisePropertyChanged("StartRecord");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="QuotaColumnFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class QuotaColumnFilter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameFilterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.ThresholdType> ThresholdTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;
        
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
        public System.Nullable<LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.ThresholdType> ThresholdType {
            get {
                return this.ThresholdTypeField;
            }
            set {
                if ((this.ThresholdTypeField.Equals(value) != true)) {
                    this.ThresholdTypeField = value;
                    this.RaisePropertyChanged("ThresholdType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="QuotaFilterGroupByColumn", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum QuotaFilterGroupByColumn : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserName = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThresholdType = 1,
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="QuotaItem", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class QuotaItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double CurrentThresholdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PolicyIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PolicyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.QuotaStatiscticsMessage QuotaStatisticsTipField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ThresholdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.ThresholdType> ThresholdTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;
        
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
        public double CurrentThreshold {
            get {
                return this.CurrentThresholdField;
            }
            set {
                if ((this.CurrentThresholdField.Equals(value) != true)) {
                    this.CurrentThresholdField = value;
                    this.RaisePropertyChanged("CurrentThreshold");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PolicyId {
            get {
                return this.PolicyIdField;
            }
            set {
                if ((object.ReferenceEquals(this.PolicyIdField, value) != true)) {
                    this.PolicyIdField = value;
                    this.RaisePropertyChanged("PolicyId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PolicyName {
            get {
                return this.PolicyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PolicyNameField, value) != true)) {
                    this.PolicyNameField = value;
                    this.RaisePropertyChanged("PolicyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.QuotaStatiscticsMessage QuotaStatisticsTip {
            get {
                return this.QuotaStatisticsTipField;
            }
            set {
                if ((object.ReferenceEquals(this.QuotaStatisticsTipField, value) != true)) {
                    this.QuotaStatisticsTipField = value;
                    this.RaisePropertyChanged("QuotaStatisticsTip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Threshold {
            get {
                return this.ThresholdField;
            }
            set {
                if ((this.ThresholdField.Equals(value) != true)) {
                    this.ThresholdField = value;
                    this.RaisePropertyChanged("Threshold");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.ThresholdType> ThresholdType {
            get {
                return this.ThresholdTypeField;
            }
            set {
                if ((this.ThresholdTypeField.Equals(value) != true)) {
                    this.ThresholdTypeField = value;
                    this.RaisePropertyChanged("ThresholdType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="QuotaStatiscticsMessage", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class QuotaStatiscticsMessage : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> ExcludedWebsitesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.BrowsingPolicyTimePeriod LimitPerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> LimitedCategoriesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int OrderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isActiveField;
        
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
        public System.Collections.Generic.List<string> ExcludedWebsites {
            get {
                return this.ExcludedWebsitesField;
            }
            set {
                if ((object.ReferenceEquals(this.ExcludedWebsitesField, value) != true)) {
                    this.ExcludedWebsitesField = value;
                    this.RaisePropertyChanged("ExcludedWebsites");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.BrowsingPolicyTimePeriod LimitPer {
            get {
                return this.LimitPerField;
            }
            set {
                if ((this.LimitPerField.Equals(value) != true)) {
                    this.LimitPerField = value;
                    this.RaisePropertyChanged("LimitPer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> LimitedCategories {
            get {
                return this.LimitedCategoriesField;
            }
            set {
                if ((object.ReferenceEquals(this.LimitedCategoriesField, value) != true)) {
                    this.LimitedCategoriesField = value;
                    this.RaisePropertyChanged("LimitedCategories");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Order {
            get {
                return this.OrderField;
            }
            set {
                if ((this.OrderField.Equals(value) != true)) {
                    this.OrderField = value;
                    this.RaisePropertyChanged("Order");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isActive {
            get {
                return this.isActiveField;
            }
            set {
                if ((this.isActiveField.Equals(value) != true)) {
                    this.isActiveField = value;
                    this.RaisePropertyChanged("isActive");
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
        FullUrl = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        URL = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Datastamp = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Quarantined = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Security = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Filter = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Download = 34,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VirusName = 35,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StartTime = 36,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThresholdType = 37,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CurrentThresholdValue = 38,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThresholdValue = 39,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Version = 40,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LastRequest = 41,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Domain = 42,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Category = 43,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Method = 44,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ResultType = 45,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SpecificUserName = 46,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PolicyName = 47,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HitDelta = 48,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DateFirstAttempt = 49,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DateLastAttempt = 50,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DateFirstLog = 51,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DateLastLog = 52,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DateLastHit = 53,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SurfTimeParam0 = 54,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SurfTimeParam1 = 55,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SurfTimeParam2 = 56,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserAgent = 57,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserAgentVersion = 58,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Entity2Count = 59,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SearchTerm = 60,
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SortInfo", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class SortInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.SortColumns SortColumnField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.SortOrder SortDirectionField;
        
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
        public LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.SortColumns SortColumn {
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
        public LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.SortOrder SortDirection {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ThresholdType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum ThresholdType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bandwidth = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Time = 1,
    }
}
