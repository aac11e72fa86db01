/*
 * Protocol Buffers contracts: one carries an agent name, a day, month and year date, and a log
 * file's bytes; the other carries a license key. The field numbers identify members on the wire.
 */
using ProtoBuf;

namespace BeldaTia.Common.Data
{
  [ProtoContract]
  public class AgentSendWebRequestsMessage
  {
    [ProtoMember( 1 )]
    public string AgentName;
    
    [ProtoMember( 2 )]
    public int Day;
    [ProtoMember( 3 )]
    public int Month;
    [ProtoMember( 4 )]
    public int Year;

    [ProtoMember( 5 )]
    public byte[] RequestsLogFileContent;

  }

  [ProtoContract]
  public class LicenseRequestResponseMessage
  {
    [ProtoMember( 1 )]
    public string LicenseKey;
  }
}
