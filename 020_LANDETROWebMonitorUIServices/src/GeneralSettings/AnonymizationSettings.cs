/*
 * Carries an on/off switch and two password strings as a data contract. Setters store a changed
 * value and raise PropertyChanged: the flag is compared by value, and the two strings by
 * reference. ExtensionData keeps unknown incoming elements for the next write.
 */
namespace LANDETRO.WebMonitor.UI.Services.GeneralSettings {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="AnonymizationSettings", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [global::System.SerializableAttribute()]
    public class AnonymizationSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// All three members are unordered, so they go on the wire alphabetically: Enabled,
        /// FirstPassword, SecondPassword.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnabledField;

        /// <summary>
        /// Stays null until it is set. OptionalField leaves it null when a binary stream lacks it.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirstPasswordField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SecondPasswordField;
        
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstPassword {
            get {
                return this.FirstPasswordField;
            }
            set {
                // This uses ReferenceEquals, not string equality: assigning a different string
                // object with the same text, such as one built at runtime, still stores it and
                // raises "FirstPassword". Assigning null over null raises nothing.
                if ((object.ReferenceEquals(this.FirstPasswordField, value) != true)) {
                    this.FirstPasswordField = value;
                    this.RaisePropertyChanged("FirstPassword");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SecondPassword {
            get {
                return this.SecondPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.SecondPasswordField, value) != true)) {
                    this.SecondPasswordField = value;
                    this.RaisePropertyChanged("SecondPassword");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            // The event carries only the property name, not the new text, so listeners read the
            // value back through the getter.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
