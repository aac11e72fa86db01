/*
 * Defines the records the alerting service keeps per user and window, and the wrapper the data
 * manager loads and saves. The stored types are structs marked for protobuf-net, whose ProtoMember
 * numbers identify each field in the saved form; renumbering a member stops earlier saved data
 * from mapping to it. Because these are value types, reading one from a dictionary or list yields
 * a copy, which is why the service writes each changed value back. RequestData is a plain,
 * unserialized class that carries one converted request to the worker.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;
using ProtoBuf;

namespace BeldaTia.Alerter
{
	/// <summary>
	/// One user's three windows, each reset on its own schedule.
	/// </summary>
	[ProtoContract]
	public struct AlertData
	{
		[ProtoMember(1)]
		public String Username;
		[ProtoMember(2)]
		public AlertStatisticData AlertStatisticsHourly;
		[ProtoMember(3)]
		public AlertStatisticData AlertStatisticsDaily;
		[ProtoMember(4)]
		public AlertStatisticData AlertStatisticsWeekly;

        public override string ToString()
        {
            return String.Format("Hourly: {0}, Daily: {1}, Weekly: {2}",
                                 AlertStatisticsHourly, AlertStatisticsDaily, AlertStatisticsWeekly);
        }
	}
	/// <summary>
	/// Totals for one window; the counters are unsigned and reset to zero when the window expires.
	/// </summary>
	[ProtoContract]
	public struct AlertStatisticData
	{
		[ProtoMember(1)]
		public BandwidthData Bandwidth;
		[ProtoMember(2)]
		public uint GaldeRelBlockCount;
		[ProtoMember(3)]
		public uint AntiPhBlockCount;
		[ProtoMember(4)]
		public uint AntivirusBlockCount;
		[ProtoMember(5)]
		public uint WarnedAndProceededCount;
		[ProtoMember(6)]
		public TimeInterval TimeInterval;
		[ProtoMember(7)]
		public String AlertsSent;

        public override string ToString()
        {
            return String.Format(
                "Bandwidth: {0}, GaldeRelBlockCount: {1}, AntiPhBlockCount: {2}, AntivirusBlockCount: {3}, " +
                "WarnedAndProceededCount: {4}, TimeInterval: {5}, AlertsSent: {6}",
                Bandwidth, GaldeRelBlockCount, AntiPhBlockCount, AntivirusBlockCount,
                WarnedAndProceededCount, TimeInterval, AlertsSent);
        }
	}
	[ProtoContract]
	public struct BandwidthData
	{
		[ProtoMember(1)]
		public Int64 BytesIn;
		[ProtoMember(2)]
		public Int64 BytesOut;

        public override string ToString()
        {
            return String.Format("BytesIn: {0}, BytesOut: {1}", BytesIn, BytesOut);
        }
	}
	/// <summary>
	/// A window counts as expired once EndTime &lt;= DateTime.Now.
	/// </summary>
	[ProtoContract]
	public struct TimeInterval
	{
		[ProtoMember(1)]
		public TimeIntervalType Type;
		[ProtoMember(2)]
		public DateTime StartTime;
		[ProtoMember(3)]
		public DateTime EndTime;

        public override string ToString()
        {
            return String.Format("Type: {0}, StartTime: {1}, EndTime: {2}", Type, StartTime, EndTime);
        }
	}
	/// <summary>
	/// Figures for one user, window and category; AccessedCount rises only for unblocked HTML
	/// requests.
	/// </summary>
	[ProtoContract]
	public struct CategoryData
	{
		[ProtoMember(1)]
		public String Name;
		[ProtoMember(2)]
		public UInt32 BlockedCount;
		[ProtoMember(3)]
		public UInt32 WarnedAndProceededCount;
		[ProtoMember(4)]
		public UInt32 AccessedCount;
		[ProtoMember(5)]
		public BandwidthData Bandwidth;

        public override string ToString()
        {
            return String.Format(
                "Name: {0}, BlockedCount: {1}, WarnedAndProceededCount: {2}, AccessedCount: {3}, Bandwidth: {4}",
                Name, BlockedCount, WarnedAndProceededCount, AccessedCount, Bandwidth);
        }
	}
	/// <summary>
	/// Only bytes are tracked per content type.
	/// </summary>
	[ProtoContract]
	public struct ContentTypeData
	{
		[ProtoMember(1)]
		public String Name;
		[ProtoMember(2)]
		public BandwidthData Bandwidth;

        public override string ToString()
        {
            return String.Format("Name: {0}, Bandwidth: {1}", Name, Bandwidth);
        }
	}

	/// <summary>
	/// Not serialized; during processing, Username is overwritten with the AllUsers name after the
	/// user's own pass.
	/// </summary>
	public class RequestData
	{
		public String Username;
		public String ComputerIP;
		public String ContentType;
		public String Category;
		public BandwidthData Bandwidth;
		public Boolean IsBlock;
		/// <summary>
		/// Nullable; a null value matches none of the comparisons in ProcessStatisticData.
		/// </summary>
		public BasicPolicyType? PolicyType;
		public BlockActionType? ActionType;

        public override string ToString()
        {
            return String.Format(
                "Username: {0}, ComputerIP: {1}, ContentType: {2}, Category: {3}, Bandwidth: {4}, IsBlock: {5}, PolicyType: {6}, ActionType: {7}",
                Username, ComputerIP, ContentType, Category, Bandwidth, IsBlock, PolicyType, ActionType);
        }
	}

    /// <summary>
    /// Carries the service's three dictionaries to Load and Save; the service passes its live
    /// instances, not copies.
    /// </summary>
    [ProtoContract]
    public class AlertingServiceData
    {
        [ProtoMember(1)]
        public IDictionary<String, AlertData> AlertingData;
        [ProtoMember(2)]
        public IDictionary<String, CategoryData> CategoriesData;
        [ProtoMember(3)]
        public IDictionary<String, ContentTypeData> ContentTypesData;
    }
}
