using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	/// <summary>
	/// Area of settings a policy covers.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public enum PolicySettingType : int
	{
		[EnumMember]
		WebBrowsing = 0,

		[EnumMember]
		WebFiltering = 1,
		
		[EnumMember]
		IMPolicies = 2,

		[EnumMember]
		SMPolicies = 3,
		
		[EnumMember]
		DCPolicies = 4,
		
		[EnumMember]
		VSPolicies = 5,

		[EnumMember]
		RemoteFiltering = 6,

		// Names the config manager reads; not on the wire.
		WebBrowsingControl = WebBrowsing,
		WebFilteringControl = WebFiltering,
		IMControl = IMPolicies,
		StreamingMediaControl = SMPolicies,
		DownloadControl = DCPolicies,
		SecurityControl = VSPolicies,
		RemoteFilteringControl = RemoteFiltering,
		// Name the call-home telemetry reads for the web browsing (quota) policies.
		ContentCategories = WebBrowsing
	}
}
