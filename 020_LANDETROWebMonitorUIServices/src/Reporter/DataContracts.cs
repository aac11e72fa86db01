namespace LANDETRO.WebMonitor.UI.Services.Reporter {
    using System.Runtime.Serialization;
    using System;
    
    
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportDataTables", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ReportDataTables : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Data.DataTable DataTableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DataTableNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RdlcPathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubreportNameField;
        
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
        public System.Data.DataTable DataTable {
            get {
                return this.DataTableField;
            }
            set {
                if ((object.ReferenceEquals(this.DataTableField, value) != true)) {
                    this.DataTableField = value;
                    this.RaisePropertyChanged("DataTable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataTableName {
            get {
                return this.DataTableNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DataTableNameField, value) != true)) {
                    this.DataTableNameField = value;
                    this.RaisePropertyChanged("DataTableName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RdlcPath {
            get {
                return this.RdlcPathField;
            }
            set {
                if ((object.ReferenceEquals(this.RdlcPathField, value) != true)) {
                    this.RdlcPathField = value;
                    this.RaisePropertyChanged("RdlcPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubreportName {
            get {
                return this.SubreportNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SubreportNameField, value) != true)) {
                    this.SubreportNameField = value;
                    this.RaisePropertyChanged("SubreportName");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportParam", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ReportParam : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ValueField;
        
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
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                if ((object.ReferenceEquals(this.ValueField, value) != true)) {
                    this.ValueField = value;
                    this.RaisePropertyChanged("Value");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ReporterBasicFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ReporterBasicFilter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long CategoryIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DashboardFilterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.Reporter.DateRange DateRangeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long DomainIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int EngineIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<long> IncludeUsersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.Reporter.ActionType PolicyActionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PolicyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<LANDETRO.WebMonitor.UI.Services.Reporter.PolicyType> PolicyTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SearchTermIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SiteIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int VirusIDField;
        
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
        public long CategoryID {
            get {
                return this.CategoryIDField;
            }
            set {
                if ((this.CategoryIDField.Equals(value) != true)) {
                    this.CategoryIDField = value;
                    this.RaisePropertyChanged("CategoryID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DashboardFilter {
            get {
                return this.DashboardFilterField;
            }
            set {
                if ((this.DashboardFilterField.Equals(value) != true)) {
                    this.DashboardFilterField = value;
                    this.RaisePropertyChanged("DashboardFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.Reporter.DateRange DateRange {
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
        public long DomainID {
            get {
                return this.DomainIDField;
            }
            set {
                if ((this.DomainIDField.Equals(value) != true)) {
                    this.DomainIDField = value;
                    this.RaisePropertyChanged("DomainID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EngineID {
            get {
                return this.EngineIDField;
            }
            set {
                if ((this.EngineIDField.Equals(value) != true)) {
                    this.EngineIDField = value;
                    this.RaisePropertyChanged("EngineID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<long> IncludeUsers {
            get {
                return this.IncludeUsersField;
            }
            set {
                if ((object.ReferenceEquals(this.IncludeUsersField, value) != true)) {
                    this.IncludeUsersField = value;
                    this.RaisePropertyChanged("IncludeUsers");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.Reporter.ActionType PolicyAction {
            get {
                return this.PolicyActionField;
            }
            set {
                if ((this.PolicyActionField.Equals(value) != true)) {
                    this.PolicyActionField = value;
                    this.RaisePropertyChanged("PolicyAction");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PolicyID {
            get {
                return this.PolicyIDField;
            }
            set {
                if ((this.PolicyIDField.Equals(value) != true)) {
                    this.PolicyIDField = value;
                    this.RaisePropertyChanged("PolicyID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<LANDETRO.WebMonitor.UI.Services.Reporter.PolicyType> PolicyType {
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
        public int SearchTermID {
            get {
                return this.SearchTermIDField;
            }
            set {
                if ((this.SearchTermIDField.Equals(value) != true)) {
                    this.SearchTermIDField = value;
                    this.RaisePropertyChanged("SearchTermID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SiteID {
            get {
                return this.SiteIDField;
            }
            set {
                if ((this.SiteIDField.Equals(value) != true)) {
                    this.SiteIDField = value;
                    this.RaisePropertyChanged("SiteID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long UserID {
            get {
                return this.UserIDField;
            }
            set {
                if ((this.UserIDField.Equals(value) != true)) {
                    this.UserIDField = value;
                    this.RaisePropertyChanged("UserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int VirusID {
            get {
                return this.VirusIDField;
            }
            set {
                if ((this.VirusIDField.Equals(value) != true)) {
                    this.VirusIDField = value;
                    this.RaisePropertyChanged("VirusID");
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
}
