/*
 * Carries a destination-filter summary between the service and the UI as a data contract made of
 * six counts and two on/off flags. Each property setter stores a new value only when it differs
 * from the stored one, and then raises PropertyChanged through RaisePropertyChanged, so bound
 * views refresh once per real change. Elements that arrive but are not defined here are kept in
 * ExtensionData and written back when the object is serialized again.
 */
namespace LANDETRO.WebMonitor.UI.Services.FilterRuleSettings {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these accessors. The DataContract name and
    /// namespace must stay equal to the service's contract for incoming messages to map onto this
    /// type.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="DestinationFilterSummary", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [global::System.SerializableAttribute()]
    public class DestinationFilterSummary : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// NonSerialized keeps the round-trip buffer out of binary serialization; it takes part
        /// only in data-contract serialization, through the ExtensionData property.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets binary deserialization accept a stream that lacks this field and
        /// leaves it at 0. The same applies to every backing field below, where the flags default
        /// to false.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int UrlsCountField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WebCategoriesCountField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AppsCountField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AppCategoriesCountField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ExcludedUrlsCountField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ExcludedAppsCountField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsReputationFilterActiveField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsMaliciousFilterActiveField;
        
        /// <summary>
        /// The data-contract serializer fills this with any elements the type does not know and
        /// writes them out again on the next serialization, so data from a newer contract survives
        /// a read-modify-write. Browsable(false) hides it from property grids.
        /// </summary>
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
        /// UrlsCount and WebCategoriesCount carry no Order, so the serializer writes them first and
        /// alphabetically (UrlsCount, then WebCategoriesCount), ahead of the ordered members 2
        /// through 7.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int UrlsCount {
            get {
                return this.UrlsCountField;
            }
            set {
                // Equality guard: setting 5 over 5 stores nothing and raises no event, while
                // setting 6 over 5 stores 6 and raises PropertyChanged once with "UrlsCount".
                // Every other setter follows this pattern.
                if ((this.UrlsCountField.Equals(value) != true)) {
                    this.UrlsCountField = value;
                    this.RaisePropertyChanged("UrlsCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int WebCategoriesCount {
            get {
                return this.WebCategoriesCountField;
            }
            set {
                if ((this.WebCategoriesCountField.Equals(value) != true)) {
                    this.WebCategoriesCountField = value;
                    this.RaisePropertyChanged("WebCategoriesCount");
                }
            }
        }
        
        /// <summary>
        /// Order=2 puts AppsCount right after the unordered members. The data-contract reader
        /// expects elements in this order, and an element that arrives out of place is skipped and
        /// keeps its default, so Order values must match the service.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int AppsCount {
            get {
                return this.AppsCountField;
            }
            set {
                if ((this.AppsCountField.Equals(value) != true)) {
                    this.AppsCountField = value;
                    this.RaisePropertyChanged("AppsCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int AppCategoriesCount {
            get {
                return this.AppCategoriesCountField;
            }
            set {
                if ((this.AppCategoriesCountField.Equals(value) != true)) {
                    this.AppCategoriesCountField = value;
                    this.RaisePropertyChanged("AppCategoriesCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int ExcludedUrlsCount {
            get {
                return this.ExcludedUrlsCountField;
            }
            set {
                if ((this.ExcludedUrlsCountField.Equals(value) != true)) {
                    this.ExcludedUrlsCountField = value;
                    this.RaisePropertyChanged("ExcludedUrlsCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public int ExcludedAppsCount {
            get {
                return this.ExcludedAppsCountField;
            }
            set {
                if ((this.ExcludedAppsCountField.Equals(value) != true)) {
                    this.ExcludedAppsCountField = value;
                    this.RaisePropertyChanged("ExcludedAppsCount");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool IsReputationFilterActive {
            get {
                return this.IsReputationFilterActiveField;
            }
            set {
                // Flags use the same guard: toggling false to true fires one event, and assigning
                // true again fires nothing.
                if ((this.IsReputationFilterActiveField.Equals(value) != true)) {
                    this.IsReputationFilterActiveField = value;
                    this.RaisePropertyChanged("IsReputationFilterActive");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public bool IsMaliciousFilterActive {
            get {
                return this.IsMaliciousFilterActiveField;
            }
            set {
                if ((this.IsMaliciousFilterActiveField.Equals(value) != true)) {
                    this.IsMaliciousFilterActiveField = value;
                    this.RaisePropertyChanged("IsMaliciousFilterActive");
                }
            }
        }
        
        /// <summary>
        /// Raised only by RaisePropertyChanged, with the changed property's name. It stays null
        /// until a listener subscribes.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate to a local first means that a listener unsubscribing on another
            // thread after the null check cannot cause a NullReferenceException.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            // With no subscribers, the setter just stores the value and nothing else happens.
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
