namespace LANDETRO.WebMonitor.UI.Services.Licensing {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EvaluationStatus", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class EvaluationStatus : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int EvaluationDaysPassedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsExpiredField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TotalEvaluationDaysField;
        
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
        public int EvaluationDaysPassed {
            get {
                return this.EvaluationDaysPassedField;
            }
            set {
                if ((this.EvaluationDaysPassedField.Equals(value) != true)) {
                    this.EvaluationDaysPassedField = value;
                    this.RaisePropertyChanged("EvaluationDaysPassed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsExpired {
            get {
                return this.IsExpiredField;
            }
            set {
                if ((this.IsExpiredField.Equals(value) != true)) {
                    this.IsExpiredField = value;
                    this.RaisePropertyChanged("IsExpired");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalEvaluationDays {
            get {
                return this.TotalEvaluationDaysField;
            }
            set {
                if ((this.TotalEvaluationDaysField.Equals(value) != true)) {
                    this.TotalEvaluationDaysField = value;
                    this.RaisePropertyChanged("TotalEvaluationDays");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="LicensingInformation", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class LicensingInformation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.Licensing.Edition EditionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnginesDownloadRequiredField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int EvaluationDaysPassedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int EvaluationDaysRemainingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.Licensing.EvaluationStatus EvaluationStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsGracePeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsNFRKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsWebFilteringActiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsWebSecurityActiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.Licensing.LicensingLimitations LimitationsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.Licensing.MaintenanceInformation MaintenanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime MaintenanceStartDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime PurchaseDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.Licensing.LicensingStatus StatusField;
        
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
        public LANDETRO.WebMonitor.UI.Services.Licensing.Edition Edition {
            get {
                return this.EditionField;
            }
            set {
                if ((this.EditionField.Equals(value) != true)) {
                    this.EditionField = value;
                    this.RaisePropertyChanged("Edition");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnginesDownloadRequired {
            get {
                return this.EnginesDownloadRequiredField;
            }
            set {
                if ((this.EnginesDownloadRequiredField.Equals(value) != true)) {
                    this.EnginesDownloadRequiredField = value;
                    this.RaisePropertyChanged("EnginesDownloadRequired");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EvaluationDaysPassed {
            get {
                return this.EvaluationDaysPassedField;
            }
            set {
                if ((this.EvaluationDaysPassedField.Equals(value) != true)) {
                    this.EvaluationDaysPassedField = value;
                    this.RaisePropertyChanged("EvaluationDaysPassed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EvaluationDaysRemaining {
            get {
                return this.EvaluationDaysRemainingField;
            }
            set {
                if ((this.EvaluationDaysRemainingField.Equals(value) != true)) {
                    this.EvaluationDaysRemainingField = value;
                    this.RaisePropertyChanged("EvaluationDaysRemaining");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.Licensing.EvaluationStatus EvaluationStatus {
            get {
                return this.EvaluationStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.EvaluationStatusField, value) != true)) {
                    this.EvaluationStatusField = value;
                    this.RaisePropertyChanged("EvaluationStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsGracePeriod {
            get {
                return this.IsGracePeriodField;
            }
            set {
                if ((this.IsGracePeriodField.Equals(value) != true)) {
                    this.IsGracePeriodField = value;
                    this.RaisePropertyChanged("IsGracePeriod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsNFRKey {
            get {
                return this.IsNFRKeyField;
            }
            set {
                if ((this.IsNFRKeyField.Equals(value) != true)) {
                    this.IsNFRKeyField = value;
                    this.RaisePropertyChanged("IsNFRKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsWebFilteringActive {
            get {
                return this.IsWebFilteringActiveField;
            }
            set {
                if ((this.IsWebFilteringActiveField.Equals(value) != true)) {
                    this.IsWebFilteringActiveField = value;
                    this.RaisePropertyChanged("IsWebFilteringActive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsWebSecurityActive {
            get {
                return this.IsWebSecurityActiveField;
            }
            set {
                if ((this.IsWebSecurityActiveField.Equals(value) != true)) {
                    this.IsWebSecurityActiveField = value;
                    this.RaisePropertyChanged("IsWebSecurityActive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.Licensing.LicensingLimitations Limitations {
            get {
                return this.LimitationsField;
            }
            set {
                if ((object.ReferenceEquals(this.LimitationsField, value) != true)) {
                    this.LimitationsField = value;
                    this.RaisePropertyChanged("Limitations");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.Licensing.MaintenanceInformation Maintenance {
            get {
                return this.MaintenanceField;
            }
            set {
                if ((object.ReferenceEquals(this.MaintenanceField, value) != true)) {
                    this.MaintenanceField = value;
                    this.RaisePropertyChanged("Maintenance");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime MaintenanceStartDate {
            get {
                return this.MaintenanceStartDateField;
            }
            set {
                if ((this.MaintenanceStartDateField.Equals(value) != true)) {
                    this.MaintenanceStartDateField = value;
                    this.RaisePropertyChanged("MaintenanceStartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime PurchaseDate {
            get {
                return this.PurchaseDateField;
            }
            set {
                if ((this.PurchaseDateField.Equals(value) != true)) {
                    this.PurchaseDateField = value;
                    this.RaisePropertyChanged("PurchaseDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.Licensing.LicensingStatus Status {
            get {
                return this.StatusField;
            }
            set {
                if ((this.StatusField.Equals(value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="LicensingLimitations", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class LicensingLimitations : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<LANDETRO.WebMonitor.UI.Services.Licensing.EngineType, bool> EnginesStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsUnlimitedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int UsersCountField;
        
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
        public System.Collections.Generic.Dictionary<LANDETRO.WebMonitor.UI.Services.Licensing.EngineType, bool> EnginesState {
            get {
                return this.EnginesStateField;
            }
            set {
                if ((object.ReferenceEquals(this.EnginesStateField, value) != true)) {
                    this.EnginesStateField = value;
                    this.RaisePropertyChanged("EnginesState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsUnlimited {
            get {
                return this.IsUnlimitedField;
            }
            set {
                if ((this.IsUnlimitedField.Equals(value) != true)) {
                    this.IsUnlimitedField = value;
                    this.RaisePropertyChanged("IsUnlimited");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UsersCount {
            get {
                return this.UsersCountField;
            }
            set {
                if ((this.UsersCountField.Equals(value) != true)) {
                    this.UsersCountField = value;
                    this.RaisePropertyChanged("UsersCount");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="MaintenanceInformation", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class MaintenanceInformation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ExpirationDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasMaintenanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsExpiredField;
        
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
        public System.DateTime ExpirationDate {
            get {
                return this.ExpirationDateField;
            }
            set {
                if ((this.ExpirationDateField.Equals(value) != true)) {
                    this.ExpirationDateField = value;
                    this.RaisePropertyChanged("ExpirationDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasMaintenance {
            get {
                return this.HasMaintenanceField;
            }
            set {
                if ((this.HasMaintenanceField.Equals(value) != true)) {
                    this.HasMaintenanceField = value;
                    this.RaisePropertyChanged("HasMaintenance");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsExpired {
            get {
                return this.IsExpiredField;
            }
            set {
                if ((this.IsExpiredField.Equals(value) != true)) {
                    this.IsExpiredField = value;
                    this.RaisePropertyChanged("IsExpired");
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
