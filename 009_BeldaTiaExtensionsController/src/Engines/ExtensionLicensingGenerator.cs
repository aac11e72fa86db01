using System.Collections.Generic;
using BeldaTia.Common.Data;
using BeldaTia.ExtensionsController.Properties;

namespace BeldaTia.ExtensionsController.Engines
{
    /// <summary>
    /// Maps an edition to the product and device IDs handed to engines.
    /// </summary>
    static class ExtensionLicensingGenerator
    {
        static Dictionary<Edition, string> productIdConverter =
                                            new Dictionary<Edition, string>()
                                            {
                                                {Edition.Full, Settings.Default.ProductIdForLicenseTypeFull},
                                                {Edition.WebFiltering, Settings.Default.ProductIdForLicenseTypeWebFiltering},
                                                {Edition.Invalid, Settings.Default.ProductIdForLicenseTypeInvalid},
                                                {Edition.Paid, Settings.Default.ProductIdForLicenseTypeInvalid}
                                            };

        static Dictionary<Edition, string> deviceIdConverter =
                                            new Dictionary<Edition, string>()
                                            {
                                                {Edition.Full, Settings.Default.DeviceIdForLicenseTypeFull},
                                                {Edition.WebFiltering, Settings.Default.DeviceIdForLicenseTypeWebFiltering},
                                                {Edition.Invalid, Settings.Default.DeviceIdForLicenseTypeInvalid},
                                                {Edition.Paid, Settings.Default.DeviceIdForLicenseTypeInvalid}
                                            };

        /// <summary>
        /// An edition missing from both tables throws KeyNotFoundException, but only when the
        /// status is not Valid or Warning.
        /// </summary>
        public static ExtensionLicensing GenerateExtensionLicensing(ApplicationInfo appInfo, LicensingInformation licensingInformation)
        {
            // Valid or Warning status always selects the evaluation IDs, whatever the edition.
            bool evaluation = (licensingInformation.Status == LicensingStatus.Valid || licensingInformation.Status == LicensingStatus.Warning);

            return new ExtensionLicensing()
            {
                InstalationId = appInfo.InstallID,
                LicenseKey = appInfo.LicenseKey,
                DeviceId = evaluation ? Settings.Default.DeviceIdForLicenseTypeEvaluation : deviceIdConverter[licensingInformation.Edition],
                ProductId = evaluation ? Settings.Default.ProductIdForLicenseTypeEvaluation : productIdConverter[licensingInformation.Edition]
            };


        }
    }
}
