/*
 * Explicit protobuf operation codes; ConnectivityTest is int.MaxValue, and shared names differ
 * numerically from ServerOperationCode.
 */
namespace BeldaTia.Common.Data
{
    using ProtoBuf;

    [ProtoContract]
    public enum AgentOperationCode
    {
        AgentRulesRequest = 0x00,
        AgentLogsRequest = 0x01,
        LicenseRequest = 0x02,
        AgentInfoRequest = 0x03,
        ConnectivityTest = 0x7FFFFFFF
    }
}
