using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota
{
    [Serializable]
    [DataContract(Name = "QuotaFilterItem", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public class QuotaFilterItem : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private int BandwidthField;

        [OptionalField]
        private string NameField;

        [OptionalField]
        private int TimeField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember]
        public int Bandwidth
        {
            get { return BandwidthField; }
            set
            {
                if (!BandwidthField.Equals(value))
                {
                    BandwidthField = value;
                    RaisePropertyChanged("Bandwidth");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get { return NameField; }
            set
            {
                if (!ReferenceEquals(NameField, value))
                {
                    NameField = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public int Time
        {
            get { return TimeField; }
            set
            {
                if (!TimeField.Equals(value))
                {
                    TimeField = value;
                    RaisePropertyChanged("Time");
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
