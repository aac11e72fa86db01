/*
 * Versioned list of user agent strings, both exposed as public serializable fields.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace BeldaTia.Common.Data
{
	[DataContract(Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public class UserAgentsSettings
	{
		[DataMember]
		public int Version;

		[DataMember]
		public List<string> UserAgents;
	}
}
