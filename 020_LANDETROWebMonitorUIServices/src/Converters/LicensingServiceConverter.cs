/*
 * Converts a Licensing service status into the UI model's LicensingStatus by matching member
 * names, so the numeric values on the two sides need not agree.
 */
using System;

using LANDETRO.WebMonitor.UI.Services.Models;

namespace LANDETRO.WebMonitor.UI.Services.Converters
{
    public static class LicensingServiceConverter
    {
        /// <summary>
        /// The seven states map one-to-one; for example,
        /// Licensing.LicensingStatus.MaintenanceExpired becomes LicensingStatus.MaintenanceExpired.
        /// An unlisted value throws ArgumentOutOfRangeException rather than returning a fallback,
        /// so the caller must handle it.
        /// </summary>
        public static LicensingStatus ToLicensingStatus(Licensing.LicensingStatus status)
        {
            switch (status)
            {
                case Licensing.LicensingStatus.Evaluation:
                    return LicensingStatus.Evaluation;

                case Licensing.LicensingStatus.Active:
                    return LicensingStatus.Active;

                case Licensing.LicensingStatus.CheckFailed:
                    return LicensingStatus.CheckFailed;

                case Licensing.LicensingStatus.MaintenanceExpired:
                    return LicensingStatus.MaintenanceExpired;

                case Licensing.LicensingStatus.ExpiredEvaluation:
                    return LicensingStatus.ExpiredEvaluation;

                case Licensing.LicensingStatus.DifferentVersion:
                    return LicensingStatus.DifferentVersion;

                case Licensing.LicensingStatus.DifferentEdition:
                    return LicensingStatus.DifferentEdition;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
