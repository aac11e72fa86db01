/*
 * Creates configuration communicators for the filter. The rules converter is built once in the
 * constructor from the file-type categories, the unknown file type id, the application settings
 * and the security engine state. That converter is shared by every channel the factory creates.
 * Each GetCommunicator call builds a new DefaultRules and a new channel.
 */
using System.ComponentModel.Composition;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
    [Export(typeof(IFilterConfigurationCommunicatorFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    class FilterConfigurationCommunicatorFactoy : IFilterConfigurationCommunicatorFactory
    {
        private FilterRulesConverter rulesConverter;
        private ISafeSearchStore safeSearchStore;

        [ImportingConstructor]
        public FilterConfigurationCommunicatorFactoy(IFileTypesSettings fileTypesSettings, IApplicationsSettings applicationsSettings,
                                                     ISafeSearchStore safeSearchStore,
                                                      Common.Data.ILicenseExceptedRuleCheck licenseExceptedChecker,
                                                     SecurityEnginesStateHolder securityEnginesController)
        {
            rulesConverter = new FilterRulesConverter(fileTypesSettings.ScanningFileCategories.CategoriesList,
                                                      fileTypesSettings.GetUnknownFileTypeId(), applicationsSettings, securityEnginesController);
            this.safeSearchStore = safeSearchStore;
            this.licenseExceptedChecker = licenseExceptedChecker;
        }

        #region Implementation Interface IConfigurationCommunicator
        public IFilterConfigurationCommunicator GetCommunicator()
        {
            // Each channel gets its own DefaultRules with a fresh anonymous-logon builder, but the
            // same safe-search store. HandleStatusToggle opens the returned channel before use and
            // disposes it afterwards.
            var defaultRules = new DefaultRules(safeSearchStore, new BlockAnonymousLogonRuleBuilder());
            return new FilterConfigurationChannel(rulesConverter, defaultRules, licenseExceptedChecker);
        }

        /// <summary>
        /// Set in the constructor and passed to every channel the factory creates.
        /// </summary>
        private Common.Data.ILicenseExceptedRuleCheck licenseExceptedChecker;

        #endregion
    }
}
