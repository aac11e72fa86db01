/*
 * Carries an agent's ID, IP address, last request time, version, build and outdated flag as a data
 * contract. ToString writes all six values on one line.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
  [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
  public class AgentInfo
  {
    [DataMember]
    public string ID;
    [DataMember]
    public string IP;
    [DataMember]
    public DateTime LastRequest;
    [DataMember]
    public int Version;
    [DataMember]
    public int Build;
    [DataMember]
    public bool Outdated;

    public override string ToString()
    {
      return string.Format( "ID: {0}, IP: {1}, LastRequest: {2}, Version: {3}, Build: {4}, Outdated: {5}",  ID, IP, LastRequest, Version, Build, Outdated);
    }

  }
}
