/*
 * Data contract with one field per agent column plus IPNameFilter. Time, version and build are
 * nullable, so each of them can be left unset.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
  [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public class AgentInfoColumnFilter
  {
    [DataMember]
    public string ID;
    [DataMember]
    public string IP;
    [DataMember]
    public DateTime? LastRequest;
    [DataMember]
    public int? Version;
    [DataMember]
    public int? Build;
    [DataMember]
    public string IPNameFilter;
  }
}
