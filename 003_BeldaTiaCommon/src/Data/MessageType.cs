using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	/// <summary>
	/// Kind of message sent from an agent.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public enum MessageType : int
	{
		[EnumMember]
		BlockAction = 0,

		[EnumMember]
		Access = 1,
		
        [EnumMember]
        NonCachableAccess = 2,

        [EnumMember]
        SoftBlockAction = 3,
        // Names read by the DAL; not on the wire.
        RequestLog = Access,
        Allowed = Access,
        BlockLog = BlockAction,
        Blocked = BlockAction,
        // Name read by the alerting service.
        Block = BlockAction,
    }
}
