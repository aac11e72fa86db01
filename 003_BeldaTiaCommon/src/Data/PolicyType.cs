using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	/// <summary>
	/// Main kind of a policy.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum PolicyType : int
    {
		[EnumMember]
		Filter = 0,

		[EnumMember]
		Security = 1,
		
		[EnumMember]
        Download = 2,
        // Names read by the DAL; not on the wire.
        AV = Download,
    }
}
