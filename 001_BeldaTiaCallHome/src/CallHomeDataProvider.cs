/*
 * Builds the CallHomeData that a call home posts, reading every value afresh on each GetData call.
 * The three imported services must be set by composition before use. GeneralSettings supplies
 * version, build, licence key and language, FilterComm the licensing status, and RegistryHelper
 * the version and installation id under the product key.
 */
using System.ComponentModel.Composition;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.CallHome
{
    /// <summary>
    /// Gathers what a call home tells the vendor: the product, its build and installation, the
    /// licence key (and the previous one on a key change) and the evaluation state the filter
    /// reports.
    /// </summary>
    [Export(typeof(ICallHomeDataProvider)), PartCreationPolicy(CreationPolicy.Shared)]
    public class CallHomeDataProvider : ICallHomeDataProvider
    {
        private const string CallHomeUrl = "http://update.vendor.example/callhome/";
        /// <summary>
        /// Registry key holding the WMonVer and ID values read below.
        /// </summary>
        private const string ProductKeyPath = @"SOFTWARE\LANDETRO\WebMonitor";

        #region Imports

        [Import]
        public IGeneralSettings GeneralSettings { get; set; }

        [Import]
        public IFilterComm FilterComm { get; set; }

        [Import]
        public IRegistryHelper RegistryHelper { get; set; }

        #endregion

        #region ICallHomeDataProvider Members

        public CallHomeData GetData(CallHomeType type, string oldLicenseKey = null)
        {
            ApplicationInfo applicationInfo = GeneralSettings.GetApplicationInfo();
            LicensingInformation licensing = FilterComm.GetLicensingInformation();
            // Running and expired evaluations both count; for them Eval is 1 and EvalDays is the
            // filter's remaining days, and for any other status both are 0.
            bool eval = licensing.Status == LicensingStatus.Evaluation || licensing.Status == LicensingStatus.ExpiredEvaluation;

            // ProductCode puts WMON_ before the registry version, so a value of 5 gives WMON_5; a
            // missing old key becomes an empty string, and Email is always N/A.
            return new CallHomeData()
            {
                URL = CallHomeUrl,
                ProductCode = string.Format("WMON_{0}", RegistryHelper.GetValue(ProductKeyPath, "WMonVer")),
                Key = GeneralSettings.GetLicenseKey(),
                Eval = eval ? 1 : 0,
                EvalDays = eval ? licensing.EvaluationDaysRemaining : 0,
                LangId = GeneralSettings.GetUserPagesLanguage().ToString(),
                Type = type,
                Value = oldLicenseKey ?? string.Empty,
                InstallId = RegistryHelper.GetValue(ProductKeyPath, "ID"),
                Email = "N/A",
                ProductVersion = applicationInfo.ProductVersion,
                Build = applicationInfo.BuildNumber
            };
        }

        #endregion
    }
}
