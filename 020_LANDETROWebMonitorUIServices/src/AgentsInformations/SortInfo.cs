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

    ///<summary>SortInfo</summary>
    [DataContract(Name = @"SortInfo", Namespace = @"http://www.landetro.com/WebMonitor/Services/")]
    [DebuggerStepThrough]
    [GeneratedCode(@"System.Runtime.Serialization", @"4.0.0.0")]
    [Serializable]
    public class SortInfo : IExtensibleDataObject, INotifyPropertyChanged
    {
        #region Fields (3)

        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private SortColumns SortColumnField;
        [OptionalField]
        private SortOrder SortDirectionField;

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
        ///     Gets or sets the sort column.
        /// </summary>
        [DataMember]
        public SortColumns SortColumn
        {
            get { return SortColumnField; }
            set
            {
                if ((SortColumnField.Equals(value) != true))
                {
                    SortColumnField = value;
                    RaisePropertyChanged("SortColumn");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the sort direction.
        /// </summary>
        [DataMember]
        public SortOrder SortDirection
        {
            get { return SortDirectionField; }
            set
            {
                if ((SortDirectionField.Equals(value) != true))
                {
                    SortDirectionField = value;
                    RaisePropertyChanged("SortDirection");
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
