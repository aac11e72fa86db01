/*
 * Explicit protobuf codes 0 to 5; LicenseRequest is 1 here but 2 in AgentOperationCode, so the two
 * enums must not be cast into each other.
 */
namespace BeldaTia.Common.Data
{
    using ProtoBuf;

    [ProtoContract]
    public enum ServerOperationCode
    {
        AgentRulesRequest = 0x00,
        LicenseRequest = 0x01,
        AgentInfoRequest = 0x02,
        AgentLogsResponse = 0x03,
        AgentLogsRequest = 0x04,
        BuildNumberRequest = 0x05,
    }
}
