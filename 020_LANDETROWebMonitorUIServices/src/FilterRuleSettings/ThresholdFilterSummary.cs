/*
 * Carries two threshold flags, bandwidth and time, as a data contract. Each setter stores a new
 * value and raises PropertyChanged only when the value actually changes. ExtensionData holds any
 * elements that this type does not recognize, so they round-trip.
 */
namespace LANDETRO.WebMonitor.UI.Services.FilterRuleSettings {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ThresholdFilterSummary", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [global::System.SerializableAttribute()]
    public class ThresholdFilterSummary : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Both fields default to false, and OptionalField lets binary deserialization leave them
        /// false when they are missing.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsBandWidthActiveField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsTimeActiveField;
        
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
        /// No Order is set, so the two members are written alphabetically: IsBandWidthActive, then
        /// IsTimeActive.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsBandWidthActive {
            get {
                return this.IsBandWidthActiveField;
            }
            set {
                // Only a change from false to true, or back, raises "IsBandWidthActive". Repeating
                // the current value does nothing.
                if ((this.IsBandWidthActiveField.Equals(value) != true)) {
                    this.IsBandWidthActiveField = value;
                    this.RaisePropertyChanged("IsBandWidthActive");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTimeActive {
            get {
                return this.IsTimeActiveField;
            }
            set {
                if ((this.IsTimeActiveField.Equals(value) != true)) {
                    this.IsTimeActiveField = value;
                    this.RaisePropertyChanged("IsTimeActive");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            // The local copy avoids a race with a concurrent unsubscribe between the null check
            // and the call. With no handlers, the setter only stores the value.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
