using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	/// <summary>
	/// Medium and Low take implicit values 1 and 2, so order defines the value.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public enum PriorityType : int
	{
		[EnumMember]
		Hight = 0,

		[EnumMember]
		Medium,
		
		[EnumMember]
		Low,
		// Name read by the alert e-mail.
		High = Hight,
	}
}
