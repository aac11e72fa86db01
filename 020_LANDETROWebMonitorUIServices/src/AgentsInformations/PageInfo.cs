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

    ///<summary>PageInfo</summary>
    [DataContract(Name = @"PageInfo", Namespace = @"http://www.landetro.com/WebMonitor/Services/")]
    [DebuggerStepThrough]
    [GeneratedCode(@"System.Runtime.Serialization", @"4.0.0.0")]
    [Serializable]
    public class PageInfo : IExtensibleDataObject, INotifyPropertyChanged
    {
        #region Fields (3)

        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private int RecordCountField;
        [OptionalField]
        private int StartRecordField;

        #endregion Fields

        #region Events (1)

        /// <summary>
        ///     The property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Properties (3)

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
        ///     Gets or sets the record count.
        /// </summary>
        [DataMember]
        public int RecordCount
        {
            get { return RecordCountField; }
            set
            {
                if ((RecordCountField.Equals(value) != true))
                {
                    RecordCountField = value;
                    RaisePropertyChanged("RecordCount");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the start record.
        /// </summary>
        [DataMember]
        public int StartRecord
        {
            get { return StartRecordField; }
            set
            {
                if ((StartRecordField.Equals(value) != true))
                {
                    StartRecordField = value;
                    RaisePropertyChanged("StartRecord");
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
