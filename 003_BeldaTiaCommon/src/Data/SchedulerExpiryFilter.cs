/*
 * Source filter carrying one expiry date-time, exposed as a public field with serialization order
 * zero.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BeldaTia.Common.Data
{
	[DataContract(Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public class SchedulerExpiryFilter : SourceFilter
	{
		[DataMember(Order = 0)]
		public DateTime ExpireDateTime;
	}
}
