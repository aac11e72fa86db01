namespace LANDETRO.WebMonitor.UI.Services.AutoUpdate {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AutoUpdateEngineData", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class AutoUpdateEngineData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineSettings EngineSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType EngineTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.AutoUpdate.UpdateStatus UpdateStatusField;
        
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
        public LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineSettings EngineSettings {
            get {
                return this.EngineSettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.EngineSettingsField, value) != true)) {
                    this.EngineSettingsField = value;
                    this.RaisePropertyChanged("EngineSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.AutoUpdate.EngineType EngineType {
            get {
                return this.EngineTypeField;
            }
            set {
                if ((this.EngineTypeField.Equals(value) != true)) {
                    this.EngineTypeField = value;
                    this.RaisePropertyChanged("EngineType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.AutoUpdate.UpdateStatus UpdateStatus {
            get {
                return this.UpdateStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.UpdateStatusField, value) != true)) {
                    this.UpdateStatusField = value;
                    this.RaisePropertyChanged("UpdateStatus");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="EngineSettings", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class EngineSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CheckIntervalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.AutoUpdate.DaysOfTheWeek DayOfTheWeekField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime RunAtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WeeksIntervalField;
        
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
        public int CheckInterval {
            get {
                return this.CheckIntervalField;
            }
            set {
                if ((this.CheckIntervalField.Equals(value) != true)) {
                    this.CheckIntervalField = value;
                    this.RaisePropertyChanged("CheckInterval");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.AutoUpdate.DaysOfTheWeek DayOfTheWeek {
            get {
                return this.DayOfTheWeekField;
            }
            set {
                if ((this.DayOfTheWeekField.Equals(value) != true)) {
                    this.DayOfTheWeekField = value;
                    this.RaisePropertyChanged("DayOfTheWeek");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RunAt {
            get {
                return this.RunAtField;
            }
            set {
                if ((this.RunAtField.Equals(value) != true)) {
                    this.RunAtField = value;
                    this.RaisePropertyChanged("RunAt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WeeksInterval {
            get {
                return this.WeeksIntervalField;
            }
            set {
                if ((this.WeeksIntervalField.Equals(value) != true)) {
                    this.WeeksIntervalField = value;
                    this.RaisePropertyChanged("WeeksInterval");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateStatus", Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.SerializableAttribute()]
    public class UpdateStatus : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DownloadCompletedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long DownloadedBytesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> FailedDownloadFilesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsUpdateCanceledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long LastLocalC1VersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long LastLocalC2VersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long LastLocalC3VersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long LastLocalEngineVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long LastServerC1VersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long LastServerC2VersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long LastServerC3VersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long LastServerEngineVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime NextUpdateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ShouldResumeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LANDETRO.WebMonitor.UI.Services.AutoUpdate.StatusMessage StatusMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long TotalDownloadSizeField;
        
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
        public bool DownloadCompleted {
            get {
                return this.DownloadCompletedField;
            }
            set {
                if ((this.DownloadCompletedField.Equals(value) != true)) {
                    this.DownloadCompletedField = value;
                    this.RaisePropertyChanged("DownloadCompleted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long DownloadedBytes {
            get {
                return this.DownloadedBytesField;
            }
            set {
                if ((this.DownloadedBytesField.Equals(value) != true)) {
                    this.DownloadedBytesField = value;
                    this.RaisePropertyChanged("DownloadedBytes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> FailedDownloadFiles {
            get {
                return this.FailedDownloadFilesField;
            }
            set {
                if ((object.ReferenceEquals(this.FailedDownloadFilesField, value) != true)) {
                    this.FailedDownloadFilesField = value;
                    this.RaisePropertyChanged("FailedDownloadFiles");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsUpdateCanceled {
            get {
                return this.IsUpdateCanceledField;
            }
            set {
                if ((this.IsUpdateCanceledField.Equals(value) != true)) {
                    this.IsUpdateCanceledField = value;
                    this.RaisePropertyChanged("IsUpdateCanceled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long LastLocalC1Version {
            get {
                return this.LastLocalC1VersionField;
            }
            set {
                if ((this.LastLocalC1VersionField.Equals(value) != true)) {
                    this.LastLocalC1VersionField = value;
                    this.RaisePropertyChanged("LastLocalC1Version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long LastLocalC2Version {
            get {
                return this.LastLocalC2VersionField;
            }
            set {
                if ((this.LastLocalC2VersionField.Equals(value) != true)) {
                    this.LastLocalC2VersionField = value;
                    this.RaisePropertyChanged("LastLocalC2Version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long LastLocalC3Version {
            get {
                return this.LastLocalC3VersionField;
            }
            set {
                if ((this.LastLocalC3VersionField.Equals(value) != true)) {
                    this.LastLocalC3VersionField = value;
                    this.RaisePropertyChanged("LastLocalC3Version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long LastLocalEngineVersion {
            get {
                return this.LastLocalEngineVersionField;
            }
            set {
                if ((this.LastLocalEngineVersionField.Equals(value) != true)) {
                    this.LastLocalEngineVersionField = value;
                    this.RaisePropertyChanged("LastLocalEngineVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long LastServerC1Version {
            get {
                return this.LastServerC1VersionField;
            }
            set {
                if ((this.LastServerC1VersionField.Equals(value) != true)) {
                    this.LastServerC1VersionField = value;
                    this.RaisePropertyChanged("LastServerC1Version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long LastServerC2Version {
            get {
                return this.LastServerC2VersionField;
            }
            set {
                if ((this.LastServerC2VersionField.Equals(value) != true)) {
                    this.LastServerC2VersionField = value;
                    this.RaisePropertyChanged("LastServerC2Version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long LastServerC3Version {
            get {
                return this.LastServerC3VersionField;
            }
            set {
                if ((this.LastServerC3VersionField.Equals(value) != true)) {
                    this.LastServerC3VersionField = value;
                    this.RaisePropertyChanged("LastServerC3Version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long LastServerEngineVersion {
            get {
                return this.LastServerEngineVersionField;
            }
            set {
                if ((this.LastServerEngineVersionField.Equals(value) != true)) {
                    this.LastServerEngineVersionField = value;
                    this.RaisePropertyChanged("LastServerEngineVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastUpdated {
            get {
                return this.LastUpdatedField;
            }
            set {
                if ((this.LastUpdatedField.Equals(value) != true)) {
                    this.LastUpdatedField = value;
                    this.RaisePropertyChanged("LastUpdated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime NextUpdate {
            get {
                return this.NextUpdateField;
            }
            set {
                if ((this.NextUpdateField.Equals(value) != true)) {
                    this.NextUpdateField = value;
                    this.RaisePropertyChanged("NextUpdate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ShouldResume {
            get {
                return this.ShouldResumeField;
            }
            set {
                if ((this.ShouldResumeField.Equals(value) != true)) {
                    this.ShouldResumeField = value;
                    this.RaisePropertyChanged("ShouldResume");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LANDETRO.WebMonitor.UI.Services.AutoUpdate.StatusMessage StatusMessage {
            get {
                return this.StatusMessageField;
            }
            set {
                if ((this.StatusMessageField.Equals(value) != true)) {
                    this.StatusMessageField = value;
                    this.RaisePropertyChanged("StatusMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long TotalDownloadSize {
            get {
                return this.TotalDownloadSizeField;
            }
            set {
                if ((this.TotalDownloadSizeField.Equals(value) != true)) {
                    this.TotalDownloadSizeField = value;
                    this.RaisePropertyChanged("TotalDownloadSize");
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
