/*
 * Carry a network account's identity and a SQL Server instance's identity as serializable data,
 * each with a ToString that gives a short labelled summary.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace BeldaTia.Common.Data
{
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class NetworkEntityData
    {
        [DataMember] public string Name;
        [DataMember] public string Sid;
        [DataMember] public string Email;
        [DataMember] public NetworkEntityType Type;
        [DataMember] public bool IsLocal;

        public override string ToString()
        {
            // Email and IsLocal are left out of this text; a null Name or Sid formats as empty,
            // giving e.g. "Name: , Sid: ...".
            return string.Format("Name: {0}, Sid: {1}, NetworkEntityType: {2}", Name, Sid, Type);
        }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SqlServerData 
    {
        [DataMember] public string ServerName;
        [DataMember] public string InstanceName;
        [DataMember] public string Version;

        public override string ToString()
        {
            // A null Version yields "Version: " with nothing after it.
            return string.Format("ServerName: {0}, InstanceName: {1}, Version: {2}", ServerName, InstanceName, Version);
        }
    }
}
