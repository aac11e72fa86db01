using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	/// <summary>
	/// Limits which direction of traffic counts against a bandwidth limit.
	/// </summary>
	[DataContract(Namespace = "http://www.vendor.example/WebMonitor/Services/")]
	public enum BandwidthConstraints : int
	{
		[EnumMember]
		NoConstraints = 0,

		[EnumMember]
		DownloadOnly = 1,

		[EnumMember]
		UploadOnly = 2
	}
}
