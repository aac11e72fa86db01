namespace LANDETRO.WebMonitor.UI.Services.Authorization {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthorizationAccess", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class AuthorizationAccess : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EditReportsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ViewDashboardsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ViewQuarantineField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ViewQuotasField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ViewRealTimeTrafficField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ViewReportsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ViewSettingsField;
        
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
        public bool EditReports {
            get {
                return this.EditReportsField;
            }
            set {
                if ((this.EditReportsField.Equals(value) != true)) {
                    this.EditReportsField = value;
                    this.RaisePropertyChanged("EditReports");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ViewDashboards {
            get {
                return this.ViewDashboardsField;
            }
            set {
                if ((this.ViewDashboardsField.Equals(value) != true)) {
                    this.ViewDashboardsField = value;
                    this.RaisePropertyChanged("ViewDashboards");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ViewQuarantine {
            get {
                return this.ViewQuarantineField;
            }
            set {
                if ((this.ViewQuarantineField.Equals(value) != true)) {
                    this.ViewQuarantineField = value;
                    this.RaisePropertyChanged("ViewQuarantine");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ViewQuotas {
            get {
                return this.ViewQuotasField;
            }
            set {
                if ((this.ViewQuotasField.Equals(value) != true)) {
                    this.ViewQuotasField = value;
                    this.RaisePropertyChanged("ViewQuotas");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ViewRealTimeTraffic {
            get {
                return this.ViewRealTimeTrafficField;
            }
            set {
                if ((this.ViewRealTimeTrafficField.Equals(value) != true)) {
                    this.ViewRealTimeTrafficField = value;
                    this.RaisePropertyChanged("ViewRealTimeTraffic");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ViewReports {
            get {
                return this.ViewReportsField;
            }
            set {
                if ((this.ViewReportsField.Equals(value) != true)) {
                    this.ViewReportsField = value;
                    this.RaisePropertyChanged("ViewReports");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ViewSettings {
            get {
                return this.ViewSettingsField;
            }
            set {
                if ((this.ViewSettingsField.Equals(value) != true)) {
                    this.ViewSettingsField = value;
                    this.RaisePropertyChanged("ViewSettings");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthorizationRule", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class AuthorizationRule : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.Authorization.AuthorizationAccess AuthorizationAccessField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.Authorization.WindowsAccount UserField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<long> ViewDataForUsersField;
        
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
        public LANDETRO.WebMonitor.UI.Services.Authorization.AuthorizationAccess AuthorizationAccess {
            get {
                return this.AuthorizationAccessField;
            }
            set {
                if ((object.ReferenceEquals(this.AuthorizationAccessField, value) != true)) {
                    this.AuthorizationAccessField = value;
                    this.RaisePropertyChanged("AuthorizationAccess");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.Authorization.WindowsAccount User {
            get {
                return this.UserField;
            }
            set {
                if ((object.ReferenceEquals(this.UserField, value) != true)) {
                    this.UserField = value;
                    this.RaisePropertyChanged("User");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<long> ViewDataForUsers {
            get {
                return this.ViewDataForUsersField;
            }
            set {
                if ((object.ReferenceEquals(this.ViewDataForUsersField, value) != true)) {
                    this.ViewDataForUsersField = value;
                    this.RaisePropertyChanged("ViewDataForUsers");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="LoginUserIdentity", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class LoginUserIdentity : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IPAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SidField;
        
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
        public string IPAddress {
            get {
                return this.IPAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.IPAddressField, value) != true)) {
                    this.IPAddressField = value;
                    this.RaisePropertyChanged("IPAddress");
                }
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
        public string Sid {
            get {
                return this.SidField;
            }
            set {
                if ((object.ReferenceEquals(this.SidField, value) != true)) {
                    this.SidField = value;
                    this.RaisePropertyChanged("Sid");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="WindowsAccount", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class WindowsAccount : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsGroupField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SidField;
        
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
        public bool IsGroup {
            get {
                return this.IsGroupField;
            }
            set {
                if ((this.IsGroupField.Equals(value) != true)) {
                    this.IsGroupField = value;
                    this.RaisePropertyChanged("IsGroup");
                }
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
        public string Sid {
            get {
                return this.SidField;
            }
            set {
                if ((object.ReferenceEquals(this.SidField, value) != true)) {
                    this.SidField = value;
                    this.RaisePropertyChanged("Sid");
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
