/*
 * Translates engine enums between the UI models and the EngineStatus service types, one named
 * member at a time. ToEngineStatusType and ToEngineType go from the model enums to the
 * EngineStatus types, while ToEngineStatus goes the other way, from an EngineStatus value to
 * Models.EngineStatus. The three methods share no state and can be called in any order. Because
 * each case matches a named member rather than a numeric value, the two sides may number their
 * members differently, but a member added to either side needs its own case here.
 */
using System;

using LANDETRO.WebMonitor.UI.Services.Models;

namespace LANDETRO.WebMonitor.UI.Services.Converters
{
    public static class EngineStatusServiceConverter
    {
        /// <summary>
        /// Covers the ten general and licence status kinds listed below. Any other value, such as
        /// an integer cast to the enum that names no member, reaches the default branch and throws
        /// ArgumentOutOfRangeException with no parameter name.
        /// </summary>
        public static EngineStatus.EngineStatusType ToEngineStatusType(EngineStatusType type)
        {
            switch (type)
            {
                case EngineStatusType.BitDefenderGeneralStatus:
                    return EngineStatus.EngineStatusType.BitDefenderGeneralStatus;

                case EngineStatusType.KasperskyGeneralStatus:
                    return EngineStatus.EngineStatusType.KasperskyGeneralStatus;

                case EngineStatusType.VipreGeneralStatus:
                    return EngineStatus.EngineStatusType.VipreGeneralStatus;

                case EngineStatusType.BrightCloudStatus:
                    return EngineStatus.EngineStatusType.BrightCloudStatus;

                case EngineStatusType.BitDefenderLicenceStatus:
                    return EngineStatus.EngineStatusType.BitDefenderLicenceStatus;

                case EngineStatusType.KasperskyLicenceStatus:
                    return EngineStatus.EngineStatusType.KasperskyLicenceStatus;

                case EngineStatusType.VipreLicenceStatus:
                    return EngineStatus.EngineStatusType.VipreLicenceStatus;

                case EngineStatusType.BrightCloudLicenceStatus:
                    return EngineStatus.EngineStatusType.BrightCloudLicenceStatus;

                case EngineStatusType.AntiPhishingGeneralStatus:
                    return EngineStatus.EngineStatusType.AntiPhishingGeneralStatus;

                case EngineStatusType.AntiPhishingLicenseStatus:
                    return EngineStatus.EngineStatusType.AntiPhishingLicenseStatus;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only Off, On and Updating are accepted. For example, Updating returns
        /// Models.EngineStatus.Updating, and every other value throws.
        /// </summary>
        public static Models.EngineStatus ToEngineStatus(EngineStatus.EngineStatus status)
        {
            switch (status)
            {
                case EngineStatus.EngineStatus.Off:
                    return Models.EngineStatus.Off;

                case EngineStatus.EngineStatus.On:
                    return Models.EngineStatus.On;

                case EngineStatus.EngineStatus.Updating:
                    return Models.EngineStatus.Updating;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Maps the eight engine kinds listed below; an engine type without a case here throws
        /// instead of falling back to a default.
        /// </summary>
        public static EngineStatus.EngineType ToEngineType(EngineType type)
        {
            switch (type)
            {
                case EngineType.BitDefender:
                    return EngineStatus.EngineType.BitDefender;

                case EngineType.Kaspersky:
                    return EngineStatus.EngineType.Kaspersky;

                case EngineType.Vipre:
                    return EngineStatus.EngineType.Vipre;

                case EngineType.BrightCloud:
                    return EngineStatus.EngineType.BrightCloud;

                case EngineType.AntiPhishing:
                    return EngineStatus.EngineType.AntiPhishing;

                case EngineType.GaldeRel:
                    return EngineStatus.EngineType.GaldeRel;

                case EngineType.InstantMessaging:
                    return EngineStatus.EngineType.InstantMessaging;

                case EngineType.StreamingMedia:
                    return EngineStatus.EngineType.StreamingMedia;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
