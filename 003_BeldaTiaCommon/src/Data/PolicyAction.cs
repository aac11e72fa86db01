/*
 * What a policy does: Allow, 0, through the block and warn variants and AccessRequest to
 * RemoveVirus, 7.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum PolicyAction : int
    {
		[EnumMember]
		Allow = 0,

		[EnumMember]
        Block = 1,

		[EnumMember]
        BlockAndQuarantine = 2,

		[EnumMember]
        BlockAndDelete = 3,

		[EnumMember]
        Warn = 4,

		[EnumMember]
        WarnAndAllow = 5,

	    [EnumMember]
        AccessRequest = 6,

		[EnumMember]
        RemoveVirus = 7,
    };
}
