using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	/// <summary>
	/// Limits which direction of traffic counts against a bandwidth limit.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public enum BandwidthConstraints : int
	{
		[EnumMember]
		NoConstraints = 0,

		[EnumMember]
		DownloadOnly = 1,

		[EnumMember]
		UploadOnly = 2,

		[EnumMember]
		OnlyBlocked = 3,

		[EnumMember]
		OnlyAllowed = 4,
		// Names read by the DAL; not on the wire.
		None = NoConstraints,
		Both = NoConstraints,
		Download = DownloadOnly,
		DownstreamOnly = DownloadOnly,
		WithDownloadsOnly = DownloadOnly,
		Upload = UploadOnly,
		UpstreamOnly = UploadOnly,
		WithUploadsOnly = UploadOnly,
		// Names read by the call-home telemetry, beside the download and upload metrics.
		MinBandwidth = DownloadOnly,
		MaxBandwidth = UploadOnly,
	}
}
