namespace LANDETRO.WebMonitor.UI.Services.Models {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductStatus", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ProductStatus : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool NewBuildAvailableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool NewBuildIsMajorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NewBuildProductVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NewBuildUrlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NewBuildVersionField;
        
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
        public bool NewBuildAvailable {
            get {
                return this.NewBuildAvailableField;
            }
            set {
                if ((this.NewBuildAvailableField.Equals(value) != true)) {
                    this.NewBuildAvailableField = value;
                    this.RaisePropertyChanged("NewBuildAvailable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NewBuildIsMajor {
            get {
                return this.NewBuildIsMajorField;
            }
            set {
                if ((this.NewBuildIsMajorField.Equals(value) != true)) {
                    this.NewBuildIsMajorField = value;
                    this.RaisePropertyChanged("NewBuildIsMajor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NewBuildProductVersion {
            get {
                return this.NewBuildProductVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.NewBuildProductVersionField, value) != true)) {
                    this.NewBuildProductVersionField = value;
                    this.RaisePropertyChanged("NewBuildProductVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NewBuildUrl {
            get {
                return this.NewBuildUrlField;
            }
            set {
                if ((object.ReferenceEquals(this.NewBuildUrlField, value) != true)) {
                    this.NewBuildUrlField = value;
                    this.RaisePropertyChanged("NewBuildUrl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NewBuildVersion {
            get {
                return this.NewBuildVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.NewBuildVersionField, value) != true)) {
                    this.NewBuildVersionField = value;
                    this.RaisePropertyChanged("NewBuildVersion");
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
