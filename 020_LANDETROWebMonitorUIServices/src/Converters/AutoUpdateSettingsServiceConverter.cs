/*
 * Maps the UI model's engine type onto the enum types of the auto-update settings service and the
 * engine status service. Both methods cover the same eight engines and throw
 * ArgumentOutOfRangeException for any other value, so supporting another engine needs a case in
 * each. ToEngineStatusType picks one of two status kinds per engine, which lets
 * AutoUpdateSettingsService ask for general and license status through the same status call.
 */
using System;
using LANDETRO.WebMonitor.UI.Services.AutoUpdateSettings;
using LANDETRO.WebMonitor.UI.Services.EngineStatus;
using LANDETRO.WebMonitor.UI.Services.Models;
using EngineStatusType = LANDETRO.WebMonitor.UI.Services.EngineStatus.EngineStatusType;

namespace LANDETRO.WebMonitor.UI.Services.Converters
{
    public static class AutoUpdateSettingsServiceConverter
    {
        /// <summary>
        /// The mapping is by member name, so it holds even if the two enums number their members
        /// differently; for example, Models.EngineType.Vipre yields
        /// AutoUpdateSettings.EngineType.Vipre.
        /// </summary>
        public static AutoUpdateSettings.EngineType ToEngineType(Models.EngineType type)
        {
            switch (type)
            {
                case Models.EngineType.BitDefender:
                    return AutoUpdateSettings.EngineType.BitDefender;

                case Models.EngineType.Kaspersky:
                    return AutoUpdateSettings.EngineType.Kaspersky;

                case Models.EngineType.Vipre:
                    return AutoUpdateSettings.EngineType.Vipre;

                case Models.EngineType.BrightCloud:
                    return AutoUpdateSettings.EngineType.BrightCloud;

                case Models.EngineType.AntiPhishing:
                    return AutoUpdateSettings.EngineType.AntiPhishing;

                case Models.EngineType.GaldeRel:
                    return AutoUpdateSettings.EngineType.GaldeRel;

                case Models.EngineType.InstantMessaging:
                    return AutoUpdateSettings.EngineType.InstantMessaging;

                case Models.EngineType.StreamingMedia:
                    return AutoUpdateSettings.EngineType.StreamingMedia;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// licenseStatus defaults to false, so a call without it returns the general status member.
        /// For example, (Kaspersky, licenseStatus: true) gives KasperskyLicenceStatus, while
        /// (Kaspersky) gives KasperskyGeneralStatus.
        /// </summary>
        public static EngineStatusType ToEngineStatusType(Models.EngineType type, bool licenseStatus = false)
        {
            switch (type)
            {
                case Models.EngineType.BitDefender:
                    return (licenseStatus ? EngineStatusType.BitDefenderLicenceStatus : EngineStatusType.BitDefenderGeneralStatus);

                case Models.EngineType.Kaspersky:
                    return (licenseStatus ? EngineStatusType.KasperskyLicenceStatus : EngineStatusType.KasperskyGeneralStatus);

                case Models.EngineType.Vipre:
                    return (licenseStatus ? EngineStatusType.VipreLicenceStatus : EngineStatusType.VipreGeneralStatus);

                case Models.EngineType.BrightCloud:
                    // BrightCloud's general member is named BrightCloudStatus, without the
                    // GeneralStatus suffix the other engines use. The spelling Licence versus
                    // License also differs by engine, so each pair must be copied exactly.
                    return (licenseStatus ? EngineStatusType.BrightCloudLicenceStatus : EngineStatusType.BrightCloudStatus);

                case Models.EngineType.AntiPhishing:
                    return (licenseStatus ? EngineStatusType.AntiPhishingLicenseStatus : EngineStatusType.AntiPhishingGeneralStatus);

                case Models.EngineType.GaldeRel:
                    return (licenseStatus ? EngineStatusType.GaldeRelLicenseStatus : EngineStatusType.GaldeRelGeneralStatus);

                case Models.EngineType.InstantMessaging:
                    return (licenseStatus ? EngineStatusType.InstantMessagingLicenseStatus : EngineStatusType.InstantMessagingGeneralStatus);

                case Models.EngineType.StreamingMedia:
                    return (licenseStatus ? EngineStatusType.StreamingMediaLicenseStatus : EngineStatusType.StreamingMediaGeneralStatus);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
