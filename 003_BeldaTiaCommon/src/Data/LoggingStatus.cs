/*
 * Logging on, off or custom; no base type is given, so it is int.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum LoggingStatus
    {
		[EnumMember]
		Enabled=0,

		[EnumMember]
        Disabled=1,

		[EnumMember]
        Custom=2
    }
}
