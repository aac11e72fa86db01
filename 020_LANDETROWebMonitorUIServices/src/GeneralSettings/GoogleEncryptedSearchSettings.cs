/*
 * Carries one flag, DisableEncryptedGoogleSearch, as a data contract. Its setter stores a changed
 * value and raises PropertyChanged, and ExtensionData preserves unknown elements across a read and
 * a re-write.
 */
namespace LANDETRO.WebMonitor.UI.Services.GeneralSettings {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="GoogleEncryptedSearchSettings", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [global::System.SerializableAttribute()]
    public class GoogleEncryptedSearchSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Defaults to false. OptionalField keeps it false when it is absent from a binary stream.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DisableEncryptedGoogleSearchField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool DisableEncryptedGoogleSearch {
            get {
                return this.DisableEncryptedGoogleSearchField;
            }
            set {
                // Assigning the current value again raises nothing. A real change raises
                // "DisableEncryptedGoogleSearch" once.
                if ((this.DisableEncryptedGoogleSearchField.Equals(value) != true)) {
                    this.DisableEncryptedGoogleSearchField = value;
                    this.RaisePropertyChanged("DisableEncryptedGoogleSearch");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            // The local copy of the delegate keeps the null check and the call consistent if a
            // handler is removed on another thread.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
