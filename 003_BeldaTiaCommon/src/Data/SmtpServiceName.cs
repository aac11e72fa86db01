/*
 * Four mail service choices, implicitly numbered 0 to 3 with Custom last, serialized by member
 * name.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
 
  public enum SmtpServiceName
  {
    [EnumMember]    
    Google,

    [EnumMember]    
    Yahoo,

    [EnumMember]    
    Hotmail,

    [EnumMember]    
    Custom,
  }
}
