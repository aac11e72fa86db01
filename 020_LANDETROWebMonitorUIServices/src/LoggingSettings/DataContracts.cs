namespace LANDETRO.WebMonitor.UI.Services.LoggingSettings {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LoggingEntity", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class LoggingEntity : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.LoggingSettings.LoggingEntityType LoggingEntityTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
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
        public LANDETRO.WebMonitor.UI.Services.LoggingSettings.LoggingEntityType LoggingEntityType {
            get {
                return this.LoggingEntityTypeField;
            }
            set {
                if ((this.LoggingEntityTypeField.Equals(value) != true)) {
                    this.LoggingEntityTypeField = value;
                    this.RaisePropertyChanged("LoggingEntityType");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="LoggingOptions", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class LoggingOptions : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> ExcludedCategoriesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> ExcludedDomainsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.LoggingSettings.LoggingEntity> ExcludedEntitiesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> FullUrlCategoriesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> FullUrlDomainsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.LoggingSettings.LoggingEntity> FullUrlEntitiesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.LoggingSettings.LoggingStatus StatusField;
        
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
        public System.Collections.Generic.List<string> ExcludedCategories {
            get {
                return this.ExcludedCategoriesField;
            }
            set {
                if ((object.ReferenceEquals(this.ExcludedCategoriesField, value) != true)) {
                    this.ExcludedCategoriesField = value;
                    this.RaisePropertyChanged("ExcludedCategories");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> ExcludedDomains {
            get {
                return this.ExcludedDomainsField;
            }
            set {
                if ((object.ReferenceEquals(this.ExcludedDomainsField, value) != true)) {
                    this.ExcludedDomainsField = value;
                    this.RaisePropertyChanged("ExcludedDomains");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.LoggingSettings.LoggingEntity> ExcludedEntities {
            get {
                return this.ExcludedEntitiesField;
            }
            set {
                if ((object.ReferenceEquals(this.ExcludedEntitiesField, value) != true)) {
                    this.ExcludedEntitiesField = value;
                    this.RaisePropertyChanged("ExcludedEntities");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> FullUrlCategories {
            get {
                return this.FullUrlCategoriesField;
            }
            set {
                if ((object.ReferenceEquals(this.FullUrlCategoriesField, value) != true)) {
                    this.FullUrlCategoriesField = value;
                    this.RaisePropertyChanged("FullUrlCategories");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> FullUrlDomains {
            get {
                return this.FullUrlDomainsField;
            }
            set {
                if ((object.ReferenceEquals(this.FullUrlDomainsField, value) != true)) {
                    this.FullUrlDomainsField = value;
                    this.RaisePropertyChanged("FullUrlDomains");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.LoggingSettings.LoggingEntity> FullUrlEntities {
            get {
                return this.FullUrlEntitiesField;
            }
            set {
                if ((object.ReferenceEquals(this.FullUrlEntitiesField, value) != true)) {
                    this.FullUrlEntitiesField = value;
                    this.RaisePropertyChanged("FullUrlEntities");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.LoggingSettings.LoggingStatus Status {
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
}
