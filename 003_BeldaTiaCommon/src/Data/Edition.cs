/*
 * Editions with explicit values 0 to 3; NotAvailable is 0, so it is also the value of an unset
 * Edition.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum Edition
    {
        [EnumMember]
        NotAvailable = 0,
        
        [EnumMember]
        WebFiltering = 1,
        
        [EnumMember]
        WebSecurity = 2,
        
        [EnumMember]
        Unified = 3,
    }
}
