namespace LANDETRO.WebMonitor.UI.Services.RelaySettings {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RelaySettings", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class RelaySettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool RelayIsEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RelayNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RelayPortField;
        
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
        public bool RelayIsEnabled {
            get {
                return this.RelayIsEnabledField;
            }
            set {
                if ((this.RelayIsEnabledField.Equals(value) != true)) {
                    this.RelayIsEnabledField = value;
                    this.RaisePropertyChanged("RelayIsEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelayName {
            get {
                return this.RelayNameField;
            }
            set {
                if ((object.ReferenceEquals(this.RelayNameField, value) != true)) {
                    this.RelayNameField = value;
                    this.RaisePropertyChanged("RelayName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RelayPort {
            get {
                return this.RelayPortField;
            }
            set {
                if ((this.RelayPortField.Equals(value) != true)) {
                    this.RelayPortField = value;
                    this.RaisePropertyChanged("RelayPort");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="RelayStatus", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class RelayStatus : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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
