/*
 * protobuf-net operation codes; ConnectivityTest sits at int.MaxValue, apart from 0 to 2.
 */
using ProtoBuf;

namespace BeldaTia.Common.Data
{
	[ProtoContract]
	public enum OperationCode : int
	{
		AgentRulesRequest = 0,
		AgentSendWebRequests = 1,
		LicenseRequest = 2,
		ConnectivityTest = int.MaxValue
	}

}
