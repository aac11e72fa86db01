namespace LANDETRO.WebMonitor.UI.Services.SecurityEngines {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="KasperskySettings", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class KasperskySettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsKasperskyEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BlockSuspiciousField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BlockCorruptedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BlockPasswordProtectedField;
        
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
        public bool IsKasperskyEnabled {
            get {
                return this.IsKasperskyEnabledField;
            }
            set {
                if ((this.IsKasperskyEnabledField.Equals(value) != true)) {
                    this.IsKasperskyEnabledField = value;
                    this.RaisePropertyChanged("IsKasperskyEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool BlockSuspicious {
            get {
                return this.BlockSuspiciousField;
            }
            set {
                if ((this.BlockSuspiciousField.Equals(value) != true)) {
                    this.BlockSuspiciousField = value;
                    this.RaisePropertyChanged("BlockSuspicious");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool BlockCorrupted {
            get {
                return this.BlockCorruptedField;
            }
            set {
                if ((this.BlockCorruptedField.Equals(value) != true)) {
                    this.BlockCorruptedField = value;
                    this.RaisePropertyChanged("BlockCorrupted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool BlockPasswordProtected {
            get {
                return this.BlockPasswordProtectedField;
            }
            set {
                if ((this.BlockPasswordProtectedField.Equals(value) != true)) {
                    this.BlockPasswordProtectedField = value;
                    this.RaisePropertyChanged("BlockPasswordProtected");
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
