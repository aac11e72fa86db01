/*
 * Proxy authentication scheme: Basic, 0, the default, or Integrated, 1.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public enum ProxyAuthenticationType : int
	{
		[EnumMember]
		Basic = 0,
		
		[EnumMember]
		Integrated = 1
	}
}
