/*
 * Data contract holding the address, port, connection and message-length limits, buffer size and
 * logs folder for an agent listener, and ToString lists all six on one line. Members are matched
 * by name when serialized, so renaming a property changes the contract.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
  [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
  public class AgentListenerSettings
  {
    [DataMember]
    public string IPAddress { get; set; }

    [DataMember]
    public int Port { get; set; }

    [DataMember]
    public int MaxClientConnections { get; set; }

    [DataMember]
    public int MaxMessageLength { get; set; }

    [DataMember]
    public int BufferSize { get; set; }

    [DataMember]
    public string AgentLogsFolder { get; set; }

    public override string ToString()
    {
      return string.Format( "IPAddress: {0}, Port: {1}, MaxClientConnections: {2}, MaxMessageLength: {3}, BufferSize: {4}, AgentLogsFolder: {5}", IPAddress, Port, MaxClientConnections, MaxMessageLength, BufferSize, AgentLogsFolder );
    }

  }
}
