/*
 * Carries three file-type filter counts as a data contract. Each setter goes through a change
 * guard, so it stores a new count and raises PropertyChanged only when the count differs from the
 * old one. ExtensionData preserves elements that this type does not define across a read and a
 * re-write.
 */
namespace LANDETRO.WebMonitor.UI.Services.FilterRuleSettings {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="FileTypeFilterSummary", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [global::System.SerializableAttribute()]
    public class FileTypeFilterSummary : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Backing fields start at 0. OptionalField keeps binary deserialization from failing when
        /// a field is absent and leaves that field at 0.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FilesCountField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FileCategoriesCountField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CustomFileCountField;
        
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
        /// FilesCount has no Order, so it is written before FileCategoriesCount (Order=1) and
        /// CustomFileCount (Order=2), and the data-contract reader expects that element order.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int FilesCount {
            get {
                return this.FilesCountField;
            }
            set {
                // int.Equals compares values: setting 0 over a new object's default of 0 raises
                // nothing, and setting 3 over 0 raises "FilesCount" once.
                if ((this.FilesCountField.Equals(value) != true)) {
                    this.FilesCountField = value;
                    this.RaisePropertyChanged("FilesCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int FileCategoriesCount {
            get {
                return this.FileCategoriesCountField;
            }
            set {
                if ((this.FileCategoriesCountField.Equals(value) != true)) {
                    this.FileCategoriesCountField = value;
                    this.RaisePropertyChanged("FileCategoriesCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int CustomFileCount {
            get {
                return this.CustomFileCountField;
            }
            set {
                if ((this.CustomFileCountField.Equals(value) != true)) {
                    this.CustomFileCountField = value;
                    this.RaisePropertyChanged("CustomFileCount");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            // Handlers run synchronously on the setter's thread, in subscription order, before the
            // setter returns.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
