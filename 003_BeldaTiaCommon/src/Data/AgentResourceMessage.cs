using ProtoBuf;

namespace BeldaTia.Common.Data
{
  /// <summary>
  /// Protobuf tag numbers identify fields on the wire, so existing numbers must never be reused or
  /// renumbered.
  /// </summary>
  [ProtoContract]
  public class AgentResourceRequestMessage
  {
    /// <summary>
    /// The service compares this against its own version to decide whether to send new content.
    /// </summary>
    [ProtoMember(1)]
    public long ResourceVersion;  //resource version stored on the agent

    [ProtoMember(2)]
    public int AgentVersion;

    [ProtoMember(3)]
    public int AgentBuild;

    [ProtoMember(4)]
    public string AgentID;

  }

  [ProtoContract]
  public class AgentResourceResponseMessage
  {
    [ProtoMember(1)]
    public long ResourceVersion; //resource version on the service
    
    /// <summary>
    /// The content travels as raw bytes, and protobuf-net sends no field when the array is null.
    /// </summary>
    [ProtoMember(2)]
    public byte[] ResourceContent;

  }
}
