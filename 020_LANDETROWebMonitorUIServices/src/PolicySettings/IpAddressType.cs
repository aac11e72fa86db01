namespace LANDETRO.WebMonitor.UI.Services.PolicySettings
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Ip address type
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "IpAddressType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum IpAddressType : int
    {
        [System.Runtime.Serialization.EnumMember]
        Ipv4 = 0,

        [System.Runtime.Serialization.EnumMember]
        Ipv6 = 1,
    }
}
