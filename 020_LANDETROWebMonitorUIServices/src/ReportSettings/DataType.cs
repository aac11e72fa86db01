namespace LANDETRO.WebMonitor.UI.Services.ReportSettings
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Data type.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "DataType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DataType : int
    {
        /// <summary>
        /// All.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        All = 0,

        /// <summary>
        /// Applications.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Applications = 1,

        /// <summary>
        /// Web sites.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        WebSites = 2,
    }
}
