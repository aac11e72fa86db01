using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace LANDETRO.WebMonitor.UI.Services.WebBrowsing
{
    [Serializable]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "WebBrowsingTresholdData", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [DebuggerStepThrough]
    public class WebBrowsingTresholdData : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private long CurrentThresholdField;

        [OptionalField]
        private string PolicyNameField;

        [OptionalField]
        private long ThresholdField;

        [OptionalField]
        private string UsernameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember]
        public long CurrentThreshold
        {
            get { return CurrentThresholdField; }
            set
            {
                if (!CurrentThresholdField.Equals(value))
                {
                    CurrentThresholdField = value;
                    RaisePropertyChanged("CurrentThreshold");
                }
            }
        }

        [DataMember]
        public string PolicyName
        {
            get { return PolicyNameField; }
            set
            {
                if (!ReferenceEquals(PolicyNameField, value))
                {
                    PolicyNameField = value;
                    RaisePropertyChanged("PolicyName");
                }
            }
        }

        [DataMember]
        public long Threshold
        {
            get { return ThresholdField; }
            set
            {
                if (!ThresholdField.Equals(value))
                {
                    ThresholdField = value;
                    RaisePropertyChanged("Threshold");
                }
            }
        }

        [DataMember]
        public string Username
        {
            get { return UsernameField; }
            set
            {
                if (!ReferenceEquals(UsernameField, value))
                {
                    UsernameField = value;
                    RaisePropertyChanged("Username");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
