/*
 * Carries two notification on/off flags as a data contract between the service and the UI. On a
 * real change, each setter stores the value and raises PropertyChanged through
 * RaisePropertyChanged. ExtensionData keeps unknown incoming elements so that they are written
 * back unchanged.
 */
namespace LANDETRO.WebMonitor.UI.Services.FilterRuleSettings {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ExecutableActionsSummary", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [global::System.SerializableAttribute()]
    public class ExecutableActionsSummary : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Both flags are unordered data members, so they are written alphabetically,
        /// IsAdminNotificationActive before IsBreacherNotificationActive. OptionalField leaves a
        /// flag false when a binary stream lacks it.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsAdminNotificationActiveField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsBreacherNotificationActiveField;
        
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
        public bool IsAdminNotificationActive {
            get {
                return this.IsAdminNotificationActiveField;
            }
            set {
                // Setting true over false stores it and raises one event named
                // "IsAdminNotificationActive". Setting the same value again raises nothing.
                if ((this.IsAdminNotificationActiveField.Equals(value) != true)) {
                    this.IsAdminNotificationActiveField = value;
                    this.RaisePropertyChanged("IsAdminNotificationActive");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsBreacherNotificationActive {
            get {
                return this.IsBreacherNotificationActiveField;
            }
            set {
                if ((this.IsBreacherNotificationActiveField.Equals(value) != true)) {
                    this.IsBreacherNotificationActiveField = value;
                    this.RaisePropertyChanged("IsBreacherNotificationActive");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            // The local copy makes the null check and the invocation use the same delegate, even
            // if handlers are removed concurrently.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
