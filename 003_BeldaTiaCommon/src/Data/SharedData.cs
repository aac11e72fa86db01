/*
 * Protocol Buffers messages handled by protobuf-net for log files, license keys, remote rules,
 * relay builds and agent information, plus one data contract with listener settings. Requests and
 * responses come in pairs, such as LicenseKeyRequestMessage with LicenseKeyResponseMessage. On the
 * wire each member is known only by its ProtoMember number, so both ends must keep those numbers
 * the same, while names can change freely.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;

using ProtoBuf;

// ReSharper disable once CheckNamespace
namespace BeldaTia.Common.Data
{
    [ProtoContract]
    public class LogFilesSavedMessage
    {
        /// <summary>
        /// protobuf-net writes nothing for an empty list, so an empty list can arrive as null.
        /// </summary>
        [ProtoMember( 1 )]
        public List<string> LogFileNames;
    }

    [ProtoContract]
    public class LogFileData
    {
        [ProtoMember( 1 )]
        public String FileName;

        /// <summary>
        /// The whole file content travels inline as one bytes field.
        /// </summary>
        [ProtoMember( 2 )]
        public Byte[] FileContent;
    }

    [ProtoContract]
    public class LogFilesResponseMessage
    {
        /// <summary>
        /// The count is sent next to the list, and nothing here checks it against LogFilesContent.
        /// </summary>
        [ProtoMember( 1 )]
        public int LogFilesCount;

        [ProtoMember( 2 )]
        public List<LogFileData> LogFilesContent;
    }

    [ProtoContract]
    public class LicenseKeyRequestMessage
    {
        [ProtoMember( 1 )]
        public string LicenseKey;
    }

    [ProtoContract]
    public class LicenseKeyResponseMessage
    {
        [ProtoMember( 1 )]
        public bool LicenseSaved;
    }

    [ProtoContract]
    public class RemoteRulesRequestMessage
    {
        [ProtoMember( 1 )]
        public long RulesVersion;

        [ProtoMember( 2 )]
        public byte[] RulesFileContent;
    }

    [ProtoContract]
    public class RemoteRulesResponseMessage
    {
        [ProtoMember( 1 )]
        public bool RulesSaved;

        [ProtoMember( 2 )]
        public bool RulesExist;
    }

    [ProtoContract]
    public class RelayBuildNumberMessage
    {
        [ProtoMember( 1 )]
        public int RelayBuild;
    }

    [ProtoContract]
    public class RelayAgentsInfoResponseMessage
    {
        [ProtoMember( 1 )]
        public List<AgentInfoData> AgentsInfoData;
    }

    [ProtoContract]
    public class AgentInfoData
    {
        [ProtoMember( 1 )]
        public String AgentID;

        [ProtoMember( 2 )]
        public Int32 AgentVersion;

        [ProtoMember( 3 )]
        public Int32 AgentBuild;

        [ProtoMember( 4 )]
        public String Hostname;

        /// <summary>
        /// Tag 5 is repeated once for each IP string.
        /// </summary>
        [ProtoMember( 5 )]
        public List<String> IPs;

        [ProtoMember( 6 )]
        public DateTime LastRequest;

        [ProtoMember( 7 )]
        public Boolean IsRelayAgent;
    }

    /// <summary>
    /// Marked as a data contract, not a ProtoContract like the messages above.
    /// </summary>
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class ServerListenerSettings
    {
        [DataMember]
        public Int32 HttpListenerPort { get; set; }

        [DataMember]
        public String AgentLogsFolder { get; set; }

        [DataMember]
        public Int32 MaxLogsBatchSize { get; set; }

        [DataMember]
        public String IPAddress { get; set; }

        [DataMember]
        public String EncryptionKey { get; set; }

    }
}
