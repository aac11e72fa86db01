namespace LANDETRO.WebMonitor.UI.Services.ProxySettings
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enumeration Network Configuration.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "NetworkConfiguration", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum NetworkConfiguration : int
    {
        [System.Runtime.Serialization.EnumMember]
        SimpleProxyMode = 0,

        [System.Runtime.Serialization.EnumMember]
        GatewayMode = 1,
    } 
}
