namespace LANDETRO.WebMonitor.UI.Services.ProxySettings {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CACertificateInformation", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class CACertificateInformation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EffectiveDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExpirationDateStringField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IssuerNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] RawCACertificateField;
        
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
        public string EffectiveDate {
            get {
                return this.EffectiveDateField;
            }
            set {
                if ((object.ReferenceEquals(this.EffectiveDateField, value) != true)) {
                    this.EffectiveDateField = value;
                    this.RaisePropertyChanged("EffectiveDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExpirationDateString {
            get {
                return this.ExpirationDateStringField;
            }
            set {
                if ((object.ReferenceEquals(this.ExpirationDateStringField, value) != true)) {
                    this.ExpirationDateStringField = value;
                    this.RaisePropertyChanged("ExpirationDateString");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IssuerName {
            get {
                return this.IssuerNameField;
            }
            set {
                if ((object.ReferenceEquals(this.IssuerNameField, value) != true)) {
                    this.IssuerNameField = value;
                    this.RaisePropertyChanged("IssuerName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] RawCACertificate {
            get {
                return this.RawCACertificateField;
            }
            set {
                if ((object.ReferenceEquals(this.RawCACertificateField, value) != true)) {
                    this.RawCACertificateField = value;
                    this.RaisePropertyChanged("RawCACertificate");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ChainedProxyData", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ChainedProxyData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseAlternativeCredentialsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UsernameField;
        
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
        public bool Enabled {
            get {
                return this.EnabledField;
            }
            set {
                if ((this.EnabledField.Equals(value) != true)) {
                    this.EnabledField = value;
                    this.RaisePropertyChanged("Enabled");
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
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.PasswordField, value) != true)) {
                    this.PasswordField = value;
                    this.RaisePropertyChanged("Password");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Port {
            get {
                return this.PortField;
            }
            set {
                if ((this.PortField.Equals(value) != true)) {
                    this.PortField = value;
                    this.RaisePropertyChanged("Port");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseAlternativeCredentials {
            get {
                return this.UseAlternativeCredentialsField;
            }
            set {
                if ((this.UseAlternativeCredentialsField.Equals(value) != true)) {
                    this.UseAlternativeCredentialsField = value;
                    this.RaisePropertyChanged("UseAlternativeCredentials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Username {
            get {
                return this.UsernameField;
            }
            set {
                if ((object.ReferenceEquals(this.UsernameField, value) != true)) {
                    this.UsernameField = value;
                    this.RaisePropertyChanged("Username");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ProxyCacheSettingsData", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ProxyCacheSettingsData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MaxSizeKbField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PathField;
        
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
        public bool Enabled {
            get {
                return this.EnabledField;
            }
            set {
                if ((this.EnabledField.Equals(value) != true)) {
                    this.EnabledField = value;
                    this.RaisePropertyChanged("Enabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxSizeKb {
            get {
                return this.MaxSizeKbField;
            }
            set {
                if ((this.MaxSizeKbField.Equals(value) != true)) {
                    this.MaxSizeKbField = value;
                    this.RaisePropertyChanged("MaxSizeKb");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Path {
            get {
                return this.PathField;
            }
            set {
                if ((object.ReferenceEquals(this.PathField, value) != true)) {
                    this.PathField = value;
                    this.RaisePropertyChanged("Path");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ProxyHttpsSettingsData", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ProxyHttpsSettingsData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BlockExpiredCertificatesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BlockNotYetValidCertificatesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ProxySettings.CACertificateInformation CACertificateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CheckForCertificateRevocationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DisplayWarningField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> DomainsExceptedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ExpiredCertExtendedValidityDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> IPsExceptedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool InspectionEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Security.Authentication.SslProtocols SslProtocolForRemoteServersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> UsersExceptedField;
        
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
        public bool BlockExpiredCertificates {
            get {
                return this.BlockExpiredCertificatesField;
            }
            set {
                if ((this.BlockExpiredCertificatesField.Equals(value) != true)) {
                    this.BlockExpiredCertificatesField = value;
                    this.RaisePropertyChanged("BlockExpiredCertificates");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BlockNotYetValidCertificates {
            get {
                return this.BlockNotYetValidCertificatesField;
            }
            set {
                if ((this.BlockNotYetValidCertificatesField.Equals(value) != true)) {
                    this.BlockNotYetValidCertificatesField = value;
                    this.RaisePropertyChanged("BlockNotYetValidCertificates");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ProxySettings.CACertificateInformation CACertificate {
            get {
                return this.CACertificateField;
            }
            set {
                if ((object.ReferenceEquals(this.CACertificateField, value) != true)) {
                    this.CACertificateField = value;
                    this.RaisePropertyChanged("CACertificate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CheckForCertificateRevocation {
            get {
                return this.CheckForCertificateRevocationField;
            }
            set {
                if ((this.CheckForCertificateRevocationField.Equals(value) != true)) {
                    this.CheckForCertificateRevocationField = value;
                    this.RaisePropertyChanged("CheckForCertificateRevocation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DisplayWarning {
            get {
                return this.DisplayWarningField;
            }
            set {
                if ((this.DisplayWarningField.Equals(value) != true)) {
                    this.DisplayWarningField = value;
                    this.RaisePropertyChanged("DisplayWarning");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> DomainsExcepted {
            get {
                return this.DomainsExceptedField;
            }
            set {
                if ((object.ReferenceEquals(this.DomainsExceptedField, value) != true)) {
                    this.DomainsExceptedField = value;
                    this.RaisePropertyChanged("DomainsExcepted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ExpiredCertExtendedValidityDays {
            get {
                return this.ExpiredCertExtendedValidityDaysField;
            }
            set {
                if ((this.ExpiredCertExtendedValidityDaysField.Equals(value) != true)) {
                    this.ExpiredCertExtendedValidityDaysField = value;
                    this.RaisePropertyChanged("ExpiredCertExtendedValidityDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> IPsExcepted {
            get {
                return this.IPsExceptedField;
            }
            set {
                if ((object.ReferenceEquals(this.IPsExceptedField, value) != true)) {
                    this.IPsExceptedField = value;
                    this.RaisePropertyChanged("IPsExcepted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool InspectionEnabled {
            get {
                return this.InspectionEnabledField;
            }
            set {
                if ((this.InspectionEnabledField.Equals(value) != true)) {
                    this.InspectionEnabledField = value;
                    this.RaisePropertyChanged("InspectionEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Security.Authentication.SslProtocols SslProtocolForRemoteServers {
            get {
                return this.SslProtocolForRemoteServersField;
            }
            set {
                if ((this.SslProtocolForRemoteServersField.Equals(value) != true)) {
                    this.SslProtocolForRemoteServersField = value;
                    this.RaisePropertyChanged("SslProtocolForRemoteServers");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> UsersExcepted {
            get {
                return this.UsersExceptedField;
            }
            set {
                if ((object.ReferenceEquals(this.UsersExceptedField, value) != true)) {
                    this.UsersExceptedField = value;
                    this.RaisePropertyChanged("UsersExcepted");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ProxySettingsData", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ProxySettingsData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AuthenticationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ProxySettings.ProxyAuthenticationType AuthenticationTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ProxySettings.ChainedProxyData ChainedProxyDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> IPsThatWillNotBeAuthenticatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InterfaceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ListenToAllInterfacesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseWPADServiceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ProxySettings.WPADListeningType WPADTypeField;
        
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
        public bool AuthenticationEnabled {
            get {
                return this.AuthenticationEnabledField;
            }
            set {
                if ((this.AuthenticationEnabledField.Equals(value) != true)) {
                    this.AuthenticationEnabledField = value;
                    this.RaisePropertyChanged("AuthenticationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ProxySettings.ProxyAuthenticationType AuthenticationType {
            get {
                return this.AuthenticationTypeField;
            }
            set {
                if ((this.AuthenticationTypeField.Equals(value) != true)) {
                    this.AuthenticationTypeField = value;
                    this.RaisePropertyChanged("AuthenticationType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ProxySettings.ChainedProxyData ChainedProxyData {
            get {
                return this.ChainedProxyDataField;
            }
            set {
                if ((object.ReferenceEquals(this.ChainedProxyDataField, value) != true)) {
                    this.ChainedProxyDataField = value;
                    this.RaisePropertyChanged("ChainedProxyData");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> IPsThatWillNotBeAuthenticated {
            get {
                return this.IPsThatWillNotBeAuthenticatedField;
            }
            set {
                if ((object.ReferenceEquals(this.IPsThatWillNotBeAuthenticatedField, value) != true)) {
                    this.IPsThatWillNotBeAuthenticatedField = value;
                    this.RaisePropertyChanged("IPsThatWillNotBeAuthenticated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Interface {
            get {
                return this.InterfaceField;
            }
            set {
                if ((object.ReferenceEquals(this.InterfaceField, value) != true)) {
                    this.InterfaceField = value;
                    this.RaisePropertyChanged("Interface");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ListenToAllInterfaces {
            get {
                return this.ListenToAllInterfacesField;
            }
            set {
                if ((this.ListenToAllInterfacesField.Equals(value) != true)) {
                    this.ListenToAllInterfacesField = value;
                    this.RaisePropertyChanged("ListenToAllInterfaces");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Port {
            get {
                return this.PortField;
            }
            set {
                if ((this.PortField.Equals(value) != true)) {
                    this.PortField = value;
                    this.RaisePropertyChanged("Port");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseWPADService {
            get {
                return this.UseWPADServiceField;
            }
            set {
                if ((this.UseWPADServiceField.Equals(value) != true)) {
                    this.UseWPADServiceField = value;
                    this.RaisePropertyChanged("UseWPADService");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.ProxySettings.WPADListeningType WPADType {
            get {
                return this.WPADTypeField;
            }
            set {
                if ((this.WPADTypeField.Equals(value) != true)) {
                    this.WPADTypeField = value;
                    this.RaisePropertyChanged("WPADType");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="WPADIPAddress", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class WPADIPAddress : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.ProxySettings.WPADIPAddressType WPADIPAddressTypeField;
        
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
        public LANDETRO.WebMonitor.UI.Services.ProxySettings.WPADIPAddressType WPADIPAddressType {
            get {
                return this.WPADIPAddressTypeField;
            }
            set {
                if ((this.WPADIPAddressTypeField.Equals(value) != true)) {
                    this.WPADIPAddressTypeField = value;
                    this.RaisePropertyChanged("WPADIPAddressType");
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
