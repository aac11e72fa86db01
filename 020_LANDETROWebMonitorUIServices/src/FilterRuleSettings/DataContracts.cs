namespace LANDETRO.WebMonitor.UI.Services.FilterRuleSettings {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AVScanning", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class AVScanning : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ShouldUseDownloadWindowField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsAVScanningEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ShouldUseBitdefenderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ShouldUseKasperskyField;
        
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
        public bool ShouldUseDownloadWindow {
            get {
                return this.ShouldUseDownloadWindowField;
            }
            set {
                if ((this.ShouldUseDownloadWindowField.Equals(value) != true)) {
                    this.ShouldUseDownloadWindowField = value;
                    this.RaisePropertyChanged("ShouldUseDownloadWindow");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool IsAVScanningEnabled {
            get {
                return this.IsAVScanningEnabledField;
            }
            set {
                if ((this.IsAVScanningEnabledField.Equals(value) != true)) {
                    this.IsAVScanningEnabledField = value;
                    this.RaisePropertyChanged("IsAVScanningEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool ShouldUseBitdefender {
            get {
                return this.ShouldUseBitdefenderField;
            }
            set {
                if ((this.ShouldUseBitdefenderField.Equals(value) != true)) {
                    this.ShouldUseBitdefenderField = value;
                    this.RaisePropertyChanged("ShouldUseBitdefender");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool ShouldUseKaspersky {
            get {
                return this.ShouldUseKasperskyField;
            }
            set {
                if ((this.ShouldUseKasperskyField.Equals(value) != true)) {
                    this.ShouldUseKasperskyField = value;
                    this.RaisePropertyChanged("ShouldUseKaspersky");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="AlertAction", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class AlertAction : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ExecutableAction {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HitsThresholdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BreacherMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.HitsTimeInterval TimeIntervalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AdministratorMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> AdministratorsEmailsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SendNotificationCenterAlertField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HitsThreshold {
            get {
                return this.HitsThresholdField;
            }
            set {
                if ((this.HitsThresholdField.Equals(value) != true)) {
                    this.HitsThresholdField = value;
                    this.RaisePropertyChanged("HitsThreshold");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string BreacherMessage {
            get {
                return this.BreacherMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.BreacherMessageField, value) != true)) {
                    this.BreacherMessageField = value;
                    this.RaisePropertyChanged("BreacherMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.HitsTimeInterval TimeInterval {
            get {
                return this.TimeIntervalField;
            }
            set {
                if ((this.TimeIntervalField.Equals(value) != true)) {
                    this.TimeIntervalField = value;
                    this.RaisePropertyChanged("TimeInterval");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string AdministratorMessage {
            get {
                return this.AdministratorMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.AdministratorMessageField, value) != true)) {
                    this.AdministratorMessageField = value;
                    this.RaisePropertyChanged("AdministratorMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Collections.Generic.List<string> AdministratorsEmails {
            get {
                return this.AdministratorsEmailsField;
            }
            set {
                if ((object.ReferenceEquals(this.AdministratorsEmailsField, value) != true)) {
                    this.AdministratorsEmailsField = value;
                    this.RaisePropertyChanged("AdministratorsEmails");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool SendNotificationCenterAlert {
            get {
                return this.SendNotificationCenterAlertField;
            }
            set {
                if ((this.SendNotificationCenterAlertField.Equals(value) != true)) {
                    this.SendNotificationCenterAlertField = value;
                    this.RaisePropertyChanged("SendNotificationCenterAlert");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Application", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class Application : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CategoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GUIDStringField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IndexField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PluginNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ProductivityIndexField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RiskField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SoftwareFlagsField;
        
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
        public string Category {
            get {
                return this.CategoryField;
            }
            set {
                if ((object.ReferenceEquals(this.CategoryField, value) != true)) {
                    this.CategoryField = value;
                    this.RaisePropertyChanged("Category");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GUIDString {
            get {
                return this.GUIDStringField;
            }
            set {
                if ((object.ReferenceEquals(this.GUIDStringField, value) != true)) {
                    this.GUIDStringField = value;
                    this.RaisePropertyChanged("GUIDString");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Index {
            get {
                return this.IndexField;
            }
            set {
                if ((this.IndexField.Equals(value) != true)) {
                    this.IndexField = value;
                    this.RaisePropertyChanged("Index");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PluginName {
            get {
                return this.PluginNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PluginNameField, value) != true)) {
                    this.PluginNameField = value;
                    this.RaisePropertyChanged("PluginName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProductivityIndex {
            get {
                return this.ProductivityIndexField;
            }
            set {
                if ((this.ProductivityIndexField.Equals(value) != true)) {
                    this.ProductivityIndexField = value;
                    this.RaisePropertyChanged("ProductivityIndex");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Reference {
            get {
                return this.ReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.ReferenceField, value) != true)) {
                    this.ReferenceField = value;
                    this.RaisePropertyChanged("Reference");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Risk {
            get {
                return this.RiskField;
            }
            set {
                if ((this.RiskField.Equals(value) != true)) {
                    this.RiskField = value;
                    this.RaisePropertyChanged("Risk");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SoftwareFlags {
            get {
                return this.SoftwareFlagsField;
            }
            set {
                if ((this.SoftwareFlagsField.Equals(value) != true)) {
                    this.SoftwareFlagsField = value;
                    this.RaisePropertyChanged("SoftwareFlags");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationCategoryFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ApplicationCategoryFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DestinationFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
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
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ApplicationFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DestinationFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Application ApplicationDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsExcludedField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Application ApplicationData {
            get {
                return this.ApplicationDataField;
            }
            set {
                if ((object.ReferenceEquals(this.ApplicationDataField, value) != true)) {
                    this.ApplicationDataField = value;
                    this.RaisePropertyChanged("ApplicationData");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsExcluded {
            get {
                return this.IsExcludedField;
            }
            set {
                if ((this.IsExcludedField.Equals(value) != true)) {
                    this.IsExcludedField = value;
                    this.RaisePropertyChanged("IsExcluded");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BandwidthThreshold", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class BandwidthThreshold : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Threshold {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.InetDirection DirectionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.BandwithDataUnits UnitsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ThresholdValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.InetDirection Direction {
            get {
                return this.DirectionField;
            }
            set {
                if ((this.DirectionField.Equals(value) != true)) {
                    this.DirectionField = value;
                    this.RaisePropertyChanged("Direction");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.BandwithDataUnits Units {
            get {
                return this.UnitsField;
            }
            set {
                if ((this.UnitsField.Equals(value) != true)) {
                    this.UnitsField = value;
                    this.RaisePropertyChanged("Units");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public double ThresholdValue {
            get {
                return this.ThresholdValueField;
            }
            set {
                if ((this.ThresholdValueField.Equals(value) != true)) {
                    this.ThresholdValueField = value;
                    this.RaisePropertyChanged("ThresholdValue");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Category", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class Category : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int BcValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.CategoryType TypeField;
        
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
        public int BcValue {
            get {
                return this.BcValueField;
            }
            set {
                if ((this.BcValueField.Equals(value) != true)) {
                    this.BcValueField = value;
                    this.RaisePropertyChanged("BcValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.CategoryType Type {
            get {
                return this.TypeField;
            }
            set {
                if ((object.ReferenceEquals(this.TypeField, value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="CategoryType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class CategoryType : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Category> CategoriesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDField;
        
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
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Category> Categories {
            get {
                return this.CategoriesField;
            }
            set {
                if ((object.ReferenceEquals(this.CategoriesField, value) != true)) {
                    this.CategoriesField = value;
                    this.RaisePropertyChanged("Categories");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="DecomposedUrlFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class DecomposedUrlFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DestinationFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DomainsList DomainsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.PathsList PathsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.QueriesList QueriesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SchemesList SchemesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DomainsList Domains {
            get {
                return this.DomainsField;
            }
            set {
                if ((object.ReferenceEquals(this.DomainsField, value) != true)) {
                    this.DomainsField = value;
                    this.RaisePropertyChanged("Domains");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.PathsList Paths {
            get {
                return this.PathsField;
            }
            set {
                if ((object.ReferenceEquals(this.PathsField, value) != true)) {
                    this.PathsField = value;
                    this.RaisePropertyChanged("Paths");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.QueriesList Queries {
            get {
                return this.QueriesField;
            }
            set {
                if ((object.ReferenceEquals(this.QueriesField, value) != true)) {
                    this.QueriesField = value;
                    this.RaisePropertyChanged("Queries");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SchemesList Schemes {
            get {
                return this.SchemesField;
            }
            set {
                if ((object.ReferenceEquals(this.SchemesField, value) != true)) {
                    this.SchemesField = value;
                    this.RaisePropertyChanged("Schemes");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DestinationFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.WebCategoryFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.MultipleWebCategoriesFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ReputationIndexFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.MaliciousWebsitesFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ApplicationFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ApplicationCategoryFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.UrlDestinationFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DecomposedUrlFilter))]
    public class DestinationFilter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DomainsList", Namespace="http://www.landetro.com/WebMonitor/Services/", ItemName="Domain")]
    public class DomainsList : System.Collections.Generic.List<string> {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExecutableAction", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.QueryUpdateAction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.LogAction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.AlertAction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.LicenseExceptionAction))]
    public class ExecutableAction : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ExtendedRuleInfo", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ExtendedRuleInfo : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.RuleInfo {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsExpiredField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsExpired {
            get {
                return this.IsExpiredField;
            }
            set {
                if ((this.IsExpiredField.Equals(value) != true)) {
                    this.IsExpiredField = value;
                    this.RaisePropertyChanged("IsExpired");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileTypeCategoryFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class FileTypeCategoryFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.FileTypeFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FileTypeCategoryIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FileTypeCategoryId {
            get {
                return this.FileTypeCategoryIdField;
            }
            set {
                if ((this.FileTypeCategoryIdField.Equals(value) != true)) {
                    this.FileTypeCategoryIdField = value;
                    this.RaisePropertyChanged("FileTypeCategoryId");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileTypeFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SingleFileTypeFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.FileTypeCategoryFilter))]
    public class FileTypeFilter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.InetDirection DirectionField;
        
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
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.InetDirection Direction {
            get {
                return this.DirectionField;
            }
            set {
                if ((this.DirectionField.Equals(value) != true)) {
                    this.DirectionField = value;
                    this.RaisePropertyChanged("Direction");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="FilterRuleSummary", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class FilterRuleSummary : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.RuleInfo RuleInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.FinalAction FinalActionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SourceFilterSummary SourceFilterSummaryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DestinationFilterSummary DestinationFilterSummaryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.FileTypeFilterSummary FileTypeFilterSummaryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ThresholdFilterSummary ThresholdFilterSummaryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsAvFilterActiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SchedulerFilter> ScheduleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ExecutableActionsSummary ExecutableActionsSummaryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsExpiredField;
        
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
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.RuleInfo RuleInfo {
            get {
                return this.RuleInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.RuleInfoField, value) != true)) {
                    this.RuleInfoField = value;
                    this.RaisePropertyChanged("RuleInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.FinalAction FinalAction {
            get {
                return this.FinalActionField;
            }
            set {
                if ((this.FinalActionField.Equals(value) != true)) {
                    this.FinalActionField = value;
                    this.RaisePropertyChanged("FinalAction");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SourceFilterSummary SourceFilterSummary {
            get {
                return this.SourceFilterSummaryField;
            }
            set {
                if ((object.ReferenceEquals(this.SourceFilterSummaryField, value) != true)) {
                    this.SourceFilterSummaryField = value;
                    this.RaisePropertyChanged("SourceFilterSummary");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DestinationFilterSummary DestinationFilterSummary {
            get {
                return this.DestinationFilterSummaryField;
            }
            set {
                if ((object.ReferenceEquals(this.DestinationFilterSummaryField, value) != true)) {
                    this.DestinationFilterSummaryField = value;
                    this.RaisePropertyChanged("DestinationFilterSummary");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.FileTypeFilterSummary FileTypeFilterSummary {
            get {
                return this.FileTypeFilterSummaryField;
            }
            set {
                if ((object.ReferenceEquals(this.FileTypeFilterSummaryField, value) != true)) {
                    this.FileTypeFilterSummaryField = value;
                    this.RaisePropertyChanged("FileTypeFilterSummary");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ThresholdFilterSummary ThresholdFilterSummary {
            get {
                return this.ThresholdFilterSummaryField;
            }
            set {
                if ((object.ReferenceEquals(this.ThresholdFilterSummaryField, value) != true)) {
                    this.ThresholdFilterSummaryField = value;
                    this.RaisePropertyChanged("ThresholdFilterSummary");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool IsAvFilterActive {
            get {
                return this.IsAvFilterActiveField;
            }
            set {
                if ((this.IsAvFilterActiveField.Equals(value) != true)) {
                    this.IsAvFilterActiveField = value;
                    this.RaisePropertyChanged("IsAvFilterActive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SchedulerFilter> Schedule {
            get {
                return this.ScheduleField;
            }
            set {
                if ((object.ReferenceEquals(this.ScheduleField, value) != true)) {
                    this.ScheduleField = value;
                    this.RaisePropertyChanged("Schedule");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ExecutableActionsSummary ExecutableActionsSummary {
            get {
                return this.ExecutableActionsSummaryField;
            }
            set {
                if ((object.ReferenceEquals(this.ExecutableActionsSummaryField, value) != true)) {
                    this.ExecutableActionsSummaryField = value;
                    this.RaisePropertyChanged("ExecutableActionsSummary");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public bool IsExpired {
            get {
                return this.IsExpiredField;
            }
            set {
                if ((this.IsExpiredField.Equals(value) != true)) {
                    this.IsExpiredField = value;
                    this.RaisePropertyChanged("IsExpired");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="GenericRule", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Rule))]
    public class GenericRule : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.RuleInfo RuleInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DestinationFilter> DestinationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.FinalAction ActionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SchedulerFilter> SchedulesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AccessApprovalEnabledField;
        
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
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.RuleInfo RuleInfo {
            get {
                return this.RuleInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.RuleInfoField, value) != true)) {
                    this.RuleInfoField = value;
                    this.RaisePropertyChanged("RuleInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DestinationFilter> Destination {
            get {
                return this.DestinationField;
            }
            set {
                if ((object.ReferenceEquals(this.DestinationField, value) != true)) {
                    this.DestinationField = value;
                    this.RaisePropertyChanged("Destination");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.FinalAction Action {
            get {
                return this.ActionField;
            }
            set {
                if ((this.ActionField.Equals(value) != true)) {
                    this.ActionField = value;
                    this.RaisePropertyChanged("Action");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SchedulerFilter> Schedules {
            get {
                return this.SchedulesField;
            }
            set {
                if ((object.ReferenceEquals(this.SchedulesField, value) != true)) {
                    this.SchedulesField = value;
                    this.RaisePropertyChanged("Schedules");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool AccessApprovalEnabled {
            get {
                return this.AccessApprovalEnabledField;
            }
            set {
                if ((this.AccessApprovalEnabledField.Equals(value) != true)) {
                    this.AccessApprovalEnabledField = value;
                    this.RaisePropertyChanged("AccessApprovalEnabled");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="GroupFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class GroupFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.WindowsIdentityFilter {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IPAddressFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class IPAddressFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SourceFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AddressOrRangeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsExcludedField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressOrRange {
            get {
                return this.AddressOrRangeField;
            }
            set {
                if ((object.ReferenceEquals(this.AddressOrRangeField, value) != true)) {
                    this.AddressOrRangeField = value;
                    this.RaisePropertyChanged("AddressOrRange");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsExcluded {
            get {
                return this.IsExcludedField;
            }
            set {
                if ((this.IsExcludedField.Equals(value) != true)) {
                    this.IsExcludedField = value;
                    this.RaisePropertyChanged("IsExcluded");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseExceptionAction", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class LicenseExceptionAction : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ExecutableAction {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LogAction", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class LogAction : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ExecutableAction {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool LogFullUrlField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool LogFullUrl {
            get {
                return this.LogFullUrlField;
            }
            set {
                if ((this.LogFullUrlField.Equals(value) != true)) {
                    this.LogFullUrlField = value;
                    this.RaisePropertyChanged("LogFullUrl");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaliciousWebsitesFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class MaliciousWebsitesFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DestinationFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsEnabledField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsEnabled {
            get {
                return this.IsEnabledField;
            }
            set {
                if ((this.IsEnabledField.Equals(value) != true)) {
                    this.IsEnabledField = value;
                    this.RaisePropertyChanged("IsEnabled");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MultipleWebCategoriesFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class MultipleWebCategoriesFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DestinationFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Category> CategoriesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Category> Categories {
            get {
                return this.CategoriesField;
            }
            set {
                if ((object.ReferenceEquals(this.CategoriesField, value) != true)) {
                    this.CategoriesField = value;
                    this.RaisePropertyChanged("Categories");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="PathsList", Namespace="http://www.landetro.com/WebMonitor/Services/", ItemName="Path")]
    public class PathsList : System.Collections.Generic.List<string> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="QueriesList", Namespace="http://www.landetro.com/WebMonitor/Services/", ItemName="Query")]
    public class QueriesList : System.Collections.Generic.List<string> {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryUpdateAction", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class QueryUpdateAction : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ExecutableAction {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ParameterNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ParameterValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParameterName {
            get {
                return this.ParameterNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ParameterNameField, value) != true)) {
                    this.ParameterNameField = value;
                    this.RaisePropertyChanged("ParameterName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParameterValue {
            get {
                return this.ParameterValueField;
            }
            set {
                if ((object.ReferenceEquals(this.ParameterValueField, value) != true)) {
                    this.ParameterValueField = value;
                    this.RaisePropertyChanged("ParameterValue");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReputationIndexFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class ReputationIndexFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DestinationFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint StartField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private uint EndField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint Start {
            get {
                return this.StartField;
            }
            set {
                if ((this.StartField.Equals(value) != true)) {
                    this.StartField = value;
                    this.RaisePropertyChanged("Start");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public uint End {
            get {
                return this.EndField;
            }
            set {
                if ((this.EndField.Equals(value) != true)) {
                    this.EndField = value;
                    this.RaisePropertyChanged("End");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Rule", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class Rule : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.GenericRule {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SourceFilter> SourceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.FileTypeFilter> FileTypesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.AVScanning AVFiltersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Threshold ThresholdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long VersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ExecutableAction> ActionsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SourceFilter> Source {
            get {
                return this.SourceField;
            }
            set {
                if ((object.ReferenceEquals(this.SourceField, value) != true)) {
                    this.SourceField = value;
                    this.RaisePropertyChanged("Source");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.FileTypeFilter> FileTypes {
            get {
                return this.FileTypesField;
            }
            set {
                if ((object.ReferenceEquals(this.FileTypesField, value) != true)) {
                    this.FileTypesField = value;
                    this.RaisePropertyChanged("FileTypes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.AVScanning AVFilters {
            get {
                return this.AVFiltersField;
            }
            set {
                if ((object.ReferenceEquals(this.AVFiltersField, value) != true)) {
                    this.AVFiltersField = value;
                    this.RaisePropertyChanged("AVFilters");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Threshold Threshold {
            get {
                return this.ThresholdField;
            }
            set {
                if ((object.ReferenceEquals(this.ThresholdField, value) != true)) {
                    this.ThresholdField = value;
                    this.RaisePropertyChanged("Threshold");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public long Version {
            get {
                return this.VersionField;
            }
            set {
                if ((this.VersionField.Equals(value) != true)) {
                    this.VersionField = value;
                    this.RaisePropertyChanged("Version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.ExecutableAction> Actions {
            get {
                return this.ActionsField;
            }
            set {
                if ((object.ReferenceEquals(this.ActionsField, value) != true)) {
                    this.ActionsField = value;
                    this.RaisePropertyChanged("Actions");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RuleInfo", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class RuleInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PriorityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.RuleBehavior BehaviorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastModifiedField;
        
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
        public System.Guid Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int Priority {
            get {
                return this.PriorityField;
            }
            set {
                if ((this.PriorityField.Equals(value) != true)) {
                    this.PriorityField = value;
                    this.RaisePropertyChanged("Priority");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool IsEnabled {
            get {
                return this.IsEnabledField;
            }
            set {
                if ((this.IsEnabledField.Equals(value) != true)) {
                    this.IsEnabledField = value;
                    this.RaisePropertyChanged("IsEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.RuleBehavior Behavior {
            get {
                return this.BehaviorField;
            }
            set {
                if ((this.BehaviorField.Equals(value) != true)) {
                    this.BehaviorField = value;
                    this.RaisePropertyChanged("Behavior");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public System.DateTime LastModified {
            get {
                return this.LastModifiedField;
            }
            set {
                if ((this.LastModifiedField.Equals(value) != true)) {
                    this.LastModifiedField = value;
                    this.RaisePropertyChanged("LastModified");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="RulesOutOfDateFault", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class RulesOutOfDateFault : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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
    [System.Runtime.Serialization.DataContractAttribute(Name="SchedulerExpiryFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class SchedulerExpiryFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SourceFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ExpireDateTimeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ExpireDateTime {
            get {
                return this.ExpireDateTimeField;
            }
            set {
                if ((this.ExpireDateTimeField.Equals(value) != true)) {
                    this.ExpireDateTimeField = value;
                    this.RaisePropertyChanged("ExpireDateTime");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SchedulerFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class SchedulerFilter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.TimeInterval TimeRangeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<System.DayOfWeek> DaysField;
        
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
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.TimeInterval TimeRange {
            get {
                return this.TimeRangeField;
            }
            set {
                if ((object.ReferenceEquals(this.TimeRangeField, value) != true)) {
                    this.TimeRangeField = value;
                    this.RaisePropertyChanged("TimeRange");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Collections.Generic.List<System.DayOfWeek> Days {
            get {
                return this.DaysField;
            }
            set {
                if ((object.ReferenceEquals(this.DaysField, value) != true)) {
                    this.DaysField = value;
                    this.RaisePropertyChanged("Days");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SchemesList", Namespace="http://www.landetro.com/WebMonitor/Services/", ItemName="Scheme")]
    public class SchemesList : System.Collections.Generic.List<string> {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SingleFileTypeFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class SingleFileTypeFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.FileTypeFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FileTypeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsCustomField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FileTypeId {
            get {
                return this.FileTypeIdField;
            }
            set {
                if ((this.FileTypeIdField.Equals(value) != true)) {
                    this.FileTypeIdField = value;
                    this.RaisePropertyChanged("FileTypeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCustom {
            get {
                return this.IsCustomField;
            }
            set {
                if ((this.IsCustomField.Equals(value) != true)) {
                    this.IsCustomField = value;
                    this.RaisePropertyChanged("IsCustom");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SourceFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.UserFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.GroupFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.IPAddressFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SchedulerExpiryFilter))]
    public class SourceFilter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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
    [System.Runtime.Serialization.DataContractAttribute(Name="SourceFilterSummary", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class SourceFilterSummary : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int UsersCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int GroupsCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IpsCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ExcludedUsersCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ExcludedGroupsCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ExcludedUserIPsCountField;
        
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
        public int UsersCount {
            get {
                return this.UsersCountField;
            }
            set {
                if ((this.UsersCountField.Equals(value) != true)) {
                    this.UsersCountField = value;
                    this.RaisePropertyChanged("UsersCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int GroupsCount {
            get {
                return this.GroupsCountField;
            }
            set {
                if ((this.GroupsCountField.Equals(value) != true)) {
                    this.GroupsCountField = value;
                    this.RaisePropertyChanged("GroupsCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int IpsCount {
            get {
                return this.IpsCountField;
            }
            set {
                if ((this.IpsCountField.Equals(value) != true)) {
                    this.IpsCountField = value;
                    this.RaisePropertyChanged("IpsCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int ExcludedUsersCount {
            get {
                return this.ExcludedUsersCountField;
            }
            set {
                if ((this.ExcludedUsersCountField.Equals(value) != true)) {
                    this.ExcludedUsersCountField = value;
                    this.RaisePropertyChanged("ExcludedUsersCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int ExcludedGroupsCount {
            get {
                return this.ExcludedGroupsCountField;
            }
            set {
                if ((this.ExcludedGroupsCountField.Equals(value) != true)) {
                    this.ExcludedGroupsCountField = value;
                    this.RaisePropertyChanged("ExcludedGroupsCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public int ExcludedUserIPsCount {
            get {
                return this.ExcludedUserIPsCountField;
            }
            set {
                if ((this.ExcludedUserIPsCountField.Equals(value) != true)) {
                    this.ExcludedUserIPsCountField = value;
                    this.RaisePropertyChanged("ExcludedUserIPsCount");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="SurfTimeThreshold", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class SurfTimeThreshold : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Threshold {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SurfTimeUnits UnitsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ThresholdValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SurfTimeUnits Units {
            get {
                return this.UnitsField;
            }
            set {
                if ((this.UnitsField.Equals(value) != true)) {
                    this.UnitsField = value;
                    this.RaisePropertyChanged("Units");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public double ThresholdValue {
            get {
                return this.ThresholdValueField;
            }
            set {
                if ((this.ThresholdValueField.Equals(value) != true)) {
                    this.ThresholdValueField = value;
                    this.RaisePropertyChanged("ThresholdValue");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Threshold", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.BandwidthThreshold))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SurfTimeThreshold))]
    public class Threshold : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.TimeIntervalType IntervalField;
        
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
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.TimeIntervalType Interval {
            get {
                return this.IntervalField;
            }
            set {
                if ((this.IntervalField.Equals(value) != true)) {
                    this.IntervalField = value;
                    this.RaisePropertyChanged("Interval");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="TimeInterval", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class TimeInterval : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime StartField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime EndField;
        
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
        public System.DateTime Start {
            get {
                return this.StartField;
            }
            set {
                if ((this.StartField.Equals(value) != true)) {
                    this.StartField = value;
                    this.RaisePropertyChanged("Start");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.DateTime End {
            get {
                return this.EndField;
            }
            set {
                if ((this.EndField.Equals(value) != true)) {
                    this.EndField = value;
                    this.RaisePropertyChanged("End");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="UrlDestinationFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class UrlDestinationFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DestinationFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsExcludedField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool IsExcluded {
            get {
                return this.IsExcludedField;
            }
            set {
                if ((this.IsExcludedField.Equals(value) != true)) {
                    this.IsExcludedField = value;
                    this.RaisePropertyChanged("IsExcluded");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class UserFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.WindowsIdentityFilter {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WebCategoryFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class WebCategoryFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.DestinationFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Category CategoryField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Category Category {
            get {
                return this.CategoryField;
            }
            set {
                if ((object.ReferenceEquals(this.CategoryField, value) != true)) {
                    this.CategoryField = value;
                    this.RaisePropertyChanged("Category");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WindowsIdentityFilter", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class WindowsIdentityFilter : LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.SourceFilter {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsExcludedField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Sid {
            get {
                return this.SidField;
            }
            set {
                if ((object.ReferenceEquals(this.SidField, value) != true)) {
                    this.SidField = value;
                    this.RaisePropertyChanged("Sid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool IsExcluded {
            get {
                return this.IsExcludedField;
            }
            set {
                if ((this.IsExcludedField.Equals(value) != true)) {
                    this.IsExcludedField = value;
                    this.RaisePropertyChanged("IsExcluded");
                }
            }
        }
    }
}
