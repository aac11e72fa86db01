using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	/// <summary>
	/// Selects how the database connection logs in.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public enum AuthentificationType : int
	{
		[EnumMember]
		WindowsAuthentification = 0,

		[EnumMember]
		SQLServerAuthentification = 1,
		
		[EnumMember]
		FirebirdAuthentification = 2,
		// Names read by the DAL; not on the wire.
		Windows = WindowsAuthentification,
	}
}
