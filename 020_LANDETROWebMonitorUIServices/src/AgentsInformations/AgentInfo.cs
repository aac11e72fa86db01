namespace LANDETRO.WebMonitor.UI.Services.AgentsInformations
{
    #region Using Directives

    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    #endregion

    ///<summary>AgentInfo</summary>
    [DataContract(Name = @"AgentInfo", Namespace = @"http://www.landetro.com/WebMonitor/Services/")]
    [DebuggerStepThrough]
    [GeneratedCode(@"System.Runtime.Serialization", @"4.0.0.0")]
    [Serializable]
    public class AgentInfo : IExtensibleDataObject, INotifyPropertyChanged
    {
        #region Fields (7)

        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private int BuildField;
        [OptionalField] private string IDField;
        [OptionalField] private string IPField;
        [OptionalField] private DateTime LastRequestField;
        [OptionalField] private bool OutdatedField;
        [OptionalField] private int VersionField;

        #endregion Fields

        #region Events (1)

        /// <summary>
        ///     The property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Properties (7)

        /// <summary>
        ///     Gets or sets the extension data.
        /// </summary>
        [Browsable(false)]
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1611:ElementParametersMustBeDocumented",
            Justification = "Auto generated caller code")]
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1615:ElementReturnValueMustBeDocumented",
            Justification = "Auto generated caller code.")]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        /// <summary>
        ///     Gets or sets the build.
        /// </summary>
        [DataMember]
        public int Build
        {
            get { return BuildField; }
            set
            {
                if ((BuildField.Equals(value) != true))
                {
                    BuildField = value;
                    RaisePropertyChanged("Build");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the id.
        /// </summary>
        [DataMember]
        public string ID
        {
            get { return IDField; }
            set
            {
                if ((ReferenceEquals(IDField, value) != true))
                {
                    IDField = value;
                    RaisePropertyChanged("ID");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the ip.
        /// </summary>
        [DataMember]
        public string IP
        {
            get { return IPField; }
            set
            {
                if ((ReferenceEquals(IPField, value) != true))
                {
                    IPField = value;
                    RaisePropertyChanged("IP");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the last request.
        /// </summary>
        [DataMember]
        public DateTime LastRequest
        {
            get { return LastRequestField; }
            set
            {
                if ((LastRequestField.Equals(value) != true))
                {
                    LastRequestField = value;
                    RaisePropertyChanged("LastRequest");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the outdated.
        /// </summary>
        [DataMember]
        public bool Outdated
        {
            get { return OutdatedField; }
            set
            {
                if ((OutdatedField.Equals(value) != true))
                {
                    OutdatedField = value;
                    RaisePropertyChanged("Outdated");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the version.
        /// </summary>
        [DataMember]
        public int Version
        {
            get { return VersionField; }
            set
            {
                if ((VersionField.Equals(value) != true))
                {
                    VersionField = value;
                    RaisePropertyChanged("Version");
                }
            }
        }

        #endregion Properties

        #region Methods (1)

        // Protected Methods (1) 

        /// <summary>
        ///     Raises the property changed.
        /// </summary>
        /// <param name="propertyName"> Name of the property. </param>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Methods
    }
}
