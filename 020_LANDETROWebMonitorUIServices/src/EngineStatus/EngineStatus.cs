/*
 * Declares the WCF contract through which the UI reads the state of the scan and content engines
 * and starts their updates, plus the enums those calls take and return. Callers pass an EngineType
 * to get status or update status or to start an update, and pass an EngineStatusType to fetch a
 * status text. The enums carry explicit numbers. Because EngineType and EngineStatusType start at
 * 1, a zero or default value names no member.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;
using System.ServiceModel;


#endregion

namespace LANDETRO.WebMonitor.UI.Services.EngineStatus
{
	/// <summary>
	/// ConfigurationName must match the contract named on the client endpoint in configuration, or
	/// the client proxy cannot find its endpoint.
	/// </summary>
	[ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="EngineStatus.IEngineStatusService")]
	public interface IEngineStatusService
	{
		/// <summary>
		/// Action is the namespace, interface name and operation name, and ReplyAction adds
		/// Response to it. The split string is only concatenation and must stay identical to the
		/// service's actions.
		/// </summary>
		[OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IEngineStatusService/GetEngineStatusString", ReplyAction="http://www.landetro.com/WebMonitor/Services/IEngineStatusService/GetEngineStatusStringResp" +
			"onse")]
		string GetEngineStatusString(EngineStatusType type);

		[OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IEngineStatusService/GetEngineStatus", ReplyAction="http://www.landetro.com/WebMonitor/Services/IEngineStatusService/GetEngineStatusResponse")]
		EngineStatus GetEngineStatus(EngineType type);

        [OperationContractAttribute(Action = "http://www.landetro.com/WebMonitor/Services/IEngineStatusService/GetEngineUpdateStatus", ReplyAction = "http://www.landetro.com/WebMonitor/Services/IEngineStatusService/GetEngineUpdateStatusRespo" +
            "nse")]
        string GetEngineUpdateStatus(EngineType type);

        /// <summary>
        /// Returns void but is not one-way, so the caller still waits for the reply and receives
        /// any fault.
        /// </summary>
        [OperationContractAttribute(Action = "http://www.landetro.com/WebMonitor/Services/IEngineStatusService/StartUpdateForEngine", ReplyAction = "http://www.landetro.com/WebMonitor/Services/IEngineStatusService/StartUpdateForEngineR" +
           "esponse")]
        void StartUpdateForEngine(EngineType type);
	}

	[DataContractAttribute(Name="EngineStatus", Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum EngineStatus
	{
		[EnumMemberAttribute()]
		Off = 0,
		[EnumMemberAttribute()]
		On = 1,
		[EnumMemberAttribute()]
		Updating = 2,
	}

	/// <summary>
	/// Values 1 to 4 are the general status of four engines and 5 to 8 their licence status in the
	/// same order. From 9 on, general and licence status alternate per engine.
	/// </summary>
	[DataContractAttribute(Name="EngineStatusType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum EngineStatusType
	{
		[EnumMemberAttribute()]
		BitDefenderGeneralStatus = 1,
		[EnumMemberAttribute()]
		KasperskyGeneralStatus = 2,
		[EnumMemberAttribute()]
		VipreGeneralStatus = 3,
		[EnumMemberAttribute()]
		BrightCloudStatus = 4,
		[EnumMemberAttribute()]
		BitDefenderLicenceStatus = 5,
		[EnumMemberAttribute()]
		KasperskyLicenceStatus = 6,
		[EnumMemberAttribute()]
		VipreLicenceStatus = 7,
		[EnumMemberAttribute()]
		BrightCloudLicenceStatus = 8,
		[EnumMemberAttribute()]
		AntiPhishingGeneralStatus = 9,
		[EnumMemberAttribute()]
		AntiPhishingLicenseStatus = 10,
		[EnumMemberAttribute()]
		GaldeRelGeneralStatus = 11,
		[EnumMemberAttribute()]
		GaldeRelLicenseStatus = 12,
        [EnumMemberAttribute()]
        InstantMessagingGeneralStatus = 13,
        [EnumMemberAttribute()]
        InstantMessagingLicenseStatus = 14,
        [EnumMemberAttribute()]
        StreamingMediaGeneralStatus = 15,
        [EnumMemberAttribute()]
        StreamingMediaLicenseStatus = 16,
	}

	[DataContractAttribute(Name="EngineType", Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum EngineType
	{
		[EnumMemberAttribute()]
		BitDefender = 1,
		[EnumMemberAttribute()]
		Kaspersky = 2,
		[EnumMemberAttribute()]
		Vipre = 3,
		[EnumMemberAttribute()]
		BrightCloud = 4,
		[EnumMemberAttribute()]
		AntiPhishing = 5,
		[EnumMemberAttribute()]
		GaldeRel = 6,
        [EnumMemberAttribute()]
        InstantMessaging = 7,
        [EnumMemberAttribute()]
        StreamingMedia = 8
	}
}
