/*
 * Bundles three nested settings objects and a version number into one data contract. The nested
 * objects are held by reference: their setters compare references and raise PropertyChanged only
 * when a different object is assigned, so edits made inside a nested object do not raise this
 * object's event. Version is an int compared by value. ExtensionData keeps elements this type does
 * not know, so they are sent back on the next write.
 */
namespace LANDETRO.WebMonitor.UI.Services.GeneralSettings {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="SearchTermsSettingsData", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [global::System.SerializableAttribute()]
    public class SearchTermsSettingsData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// The three nested references start null and stay null when the incoming data lacks them,
        /// so code that reads them must allow for null.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.GeneralSettings.GoogleEncryptedSearchSettings GoogleSearchSettingsField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.GeneralSettings.SafeSearchSettingsData SafeSearchSettingsField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.GeneralSettings.SearchTermsMonitoringSettings SearchTermsMonitoringSettingsField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int VersionField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// All four members are unordered, so they are written alphabetically:
        /// GoogleSearchSettings, SafeSearchSettings, SearchTermsMonitoringSettings, Version.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.GeneralSettings.GoogleEncryptedSearchSettings GoogleSearchSettings {
            get {
                return this.GoogleSearchSettingsField;
            }
            set {
                // Reference check: assigning the same instance after changing its
                // DisableEncryptedGoogleSearch raises nothing here. Only a different instance, or
                // null in place of one, raises "GoogleSearchSettings". Listeners that want inner
                // changes must subscribe to the nested object's own PropertyChanged.
                if ((object.ReferenceEquals(this.GoogleSearchSettingsField, value) != true)) {
                    this.GoogleSearchSettingsField = value;
                    this.RaisePropertyChanged("GoogleSearchSettings");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.GeneralSettings.SafeSearchSettingsData SafeSearchSettings {
            get {
                return this.SafeSearchSettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.SafeSearchSettingsField, value) != true)) {
                    this.SafeSearchSettingsField = value;
                    this.RaisePropertyChanged("SafeSearchSettings");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.GeneralSettings.SearchTermsMonitoringSettings SearchTermsMonitoringSettings {
            get {
                return this.SearchTermsMonitoringSettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.SearchTermsMonitoringSettingsField, value) != true)) {
                    this.SearchTermsMonitoringSettingsField = value;
                    this.RaisePropertyChanged("SearchTermsMonitoringSettings");
                }
            }
        }
        
        /// <summary>
        /// To this class Version is just a number: nothing here checks or increments it.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Version {
            get {
                return this.VersionField;
            }
            set {
                // Setting 3 over 2 raises "Version", and setting 2 over 2 raises nothing.
                if ((this.VersionField.Equals(value) != true)) {
                    this.VersionField = value;
                    this.RaisePropertyChanged("Version");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            // Handlers receive this object as the sender and only the name of the replaced member,
            // never details of changes inside a nested object.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
