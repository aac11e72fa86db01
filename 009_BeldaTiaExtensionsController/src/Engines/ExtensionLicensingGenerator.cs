/*
 * Turns application and licensing information into the identifiers an extension needs. The
 * installation id and license key are copied from the application info. The device id and product
 * id are picked from settings by edition, or the evaluation pair is used for evaluation statuses.
 * The two tables are static and are filled from settings once, when the class is first used, so
 * later changes to those settings are not seen.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;
using BeldaTia.ExtensionsController.Properties;

namespace BeldaTia.ExtensionsController.Engines
{
    static class ExtensionLicensingGenerator
    {
        /// <summary>
        /// WebSecurity and NotAvailable both map to the invalid product id, so only Unified and
        /// WebFiltering get a real one.
        /// </summary>
        static Dictionary<Edition, string> productIdConverter =
                                            new Dictionary<Edition, string>()
                                            {
                                                {Edition.Unified, Settings.Default.ProductIdForLicenseTypeFull},
                                                {Edition.WebFiltering, Settings.Default.ProductIdForLicenseTypeWebFiltering},
                                                {Edition.NotAvailable, Settings.Default.ProductIdForLicenseTypeInvalid},
                                                {Edition.WebSecurity, Settings.Default.ProductIdForLicenseTypeInvalid}
                                            };

        /// <summary>
        /// Has the same four keys as productIdConverter, so the device id and product id always
        /// come from the same edition.
        /// </summary>
        static Dictionary<Edition, string> deviceIdConverter =
                                            new Dictionary<Edition, string>()
                                            {
                                                {Edition.Unified, Settings.Default.DeviceIdForLicenseTypeFull},
                                                {Edition.WebFiltering, Settings.Default.DeviceIdForLicenseTypeWebFiltering},
                                                {Edition.NotAvailable, Settings.Default.DeviceIdForLicenseTypeInvalid},
                                                {Edition.WebSecurity, Settings.Default.DeviceIdForLicenseTypeInvalid}
                                            };

        /// <summary>
        /// An edition missing from both tables throws KeyNotFoundException, but only when the
        /// status is not an evaluation.
        /// </summary>
        public static ExtensionLicensing GenerateExtensionLicensing(ApplicationInfo appInfo, LicensingInformation licensingInformation)
        {
            // An evaluation, running or expired, always selects the evaluation IDs, whatever the edition.
            bool evaluation = (licensingInformation.Status == LicensingStatus.Evaluation || licensingInformation.Status == LicensingStatus.ExpiredEvaluation);

            // Example: status Evaluation with edition WebFiltering gives both evaluation ids,
            // while any other status with WebFiltering gives both WebFiltering ids.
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
