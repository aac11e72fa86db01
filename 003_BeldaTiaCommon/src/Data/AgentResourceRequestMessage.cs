/*
 * Defines the protocol buffer messages exchanged with agents: resource, rules, logs and license
 * requests with matching responses, plus an agent info report. Log uploads carry the log file as
 * raw bytes, with its day, month and year as separate integers. The classes hold data only, and
 * protobuf-net writes each public field under its ProtoMember number.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// The resource request which will be sent by the 2013 agent
    /// </summary>
    [ProtoContract]
    public class AgentResourceRequestMessage2013
    {
        #region Public attributes

        /// <summary>
        /// ProtoMember numbers are the wire tags; changing or reusing one makes messages encoded
        /// with the old numbering decode into the wrong fields.
        /// </summary>
        [ProtoMember(1)]
        public long ResourceVersion;

        [ProtoMember(2)]
        public int AgentVersion;

        [ProtoMember(3)]
        public int AgentBuild;

        [ProtoMember(4)]
        public string AgentID;

        #endregion
    }

    /// <summary>
    /// Methods Send request for SendNetworkLogs2013 and ImportRequestLogFile2013
    /// </summary>
    [ProtoContract]
    public class AgentSendNetworkRequestsMessage2013
    {
        #region Public attributes

        [ProtoMember(1)]
        public string AgentName;

        [ProtoMember(2)]
        public Int32 Day;

        [ProtoMember(3)]
        public Int32 Month;

        [ProtoMember(4)]
        public Int32 Year;

        [ProtoMember(5)]
        public byte[] RequestsLogFileContent;

        #endregion
    }

    [ProtoContract]
    public class AgentRulesRequestMessage
    {
        [ProtoMember(1)]
        public string AgentID;

        [ProtoMember(2)]
        public long RulesVersion;
    }

    [ProtoContract]
    public class AgentRulesResponseMessage
    {
        [ProtoMember(1)]
        public long RulesVersion;

        [ProtoMember(2)]
        public byte[] RulesFileContent;
    }

    /// <summary>
    /// Has the same fields as AgentSendNetworkRequestsMessage2013 with AgentID added first, so
    /// every later tag is shifted by one and the two messages cannot be read as each other.
    /// </summary>
    [ProtoContract]
    public class AgentLogsRequestMessage
    {
        [ProtoMember(1)]
        public string AgentID;

        [ProtoMember(2)]
        public string AgentName;

        [ProtoMember(3)]
        public Int32 Day;

        [ProtoMember(4)]
        public Int32 Month;

        [ProtoMember(5)]
        public Int32 Year;

        [ProtoMember(6)]
        public byte[] RequestsLogFileContent;
    }

    [ProtoContract]
    public class AgentLogsResponseMessage
    {
        [ProtoMember(1)]
        public bool AgentLogSaved;
    }

    [ProtoContract]
    public class LicenseRequestMessage
    {
        [ProtoMember(1)]
        public string AgentID;
    }

    [ProtoContract]
    public class LicenseResponseMessage
    {
        [ProtoMember(1)]
        public string LicenseKey;
    }

    /// <summary>
    /// Fields are numbered 1 to 5 in declaration order, and IPs is a repeated int field.
    /// </summary>
    [ProtoContract]
    public class AgentInfoRequestMessage
    {
        /// <summary>
        /// Agent ID
        /// </summary>
        [ProtoMember(1)]
        public string AgentID;

        /// <summary>
        /// Agent version
        /// </summary>
        [ProtoMember(2)]
        public int AgentVersion;

        /// <summary>
        /// Agent build
        /// </summary>
        [ProtoMember(3)]
        public int AgentBuild;

        /// <summary>
        /// Computer name
        /// </summary>
        [ProtoMember(4)]
        public string Hostname;

        // List of IPv4 addresses
        [ProtoMember(5)]
        public List<int> IPs;
    }
}
