/*
 * Hold one report parameter as a name and value string pair. The class is marked Serializable.
 */
using System.Data.SqlClient;
using BeldaTia.Common;
using System; 
using System.Runtime.Serialization;

namespace BeldaTia.Common
{
	#region class ReportParam
	[Serializable]
	public class ReportParam
	{

		#region public fields declaration
		[DataMember] public string Name;
		[DataMember] public string Value;
		#endregion

	};
	#endregion  // class ReportParam
}
