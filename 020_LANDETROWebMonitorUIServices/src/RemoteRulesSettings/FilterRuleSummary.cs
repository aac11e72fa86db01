#pragma warning disable 1591

namespace LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FilterRuleSummary", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public class FilterRuleSummary : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.RuleInfo RuleInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.FinalAction FinalActionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.SourceFilterSummary SourceFilterSummaryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.DestinationFilterSummary DestinationFilterSummaryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.FileTypeFilterSummary FileTypeFilterSummaryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.ThresholdFilterSummary ThresholdFilterSummaryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsAvFilterActiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.SchedulerFilter> ScheduleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.ExecutableActionsSummary ExecutableActionsSummaryField;
        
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
        public LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.RuleInfo RuleInfo {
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
        public LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.FinalAction FinalAction {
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
        public LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.SourceFilterSummary SourceFilterSummary {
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
        public LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.DestinationFilterSummary DestinationFilterSummary {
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
        public LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.FileTypeFilterSummary FileTypeFilterSummary {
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
        public LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.ThresholdFilterSummary ThresholdFilterSummary {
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
        public System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.SchedulerFilter> Schedule {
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
        public LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.ExecutableActionsSummary ExecutableActionsSummary {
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

#pragma warning restore 1591
