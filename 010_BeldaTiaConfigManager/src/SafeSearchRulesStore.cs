/*
 * Supplies the safe-search rules from Data\SafeSearch.xml under the application path, or none
 * while the store is disabled. The enabled flag starts from the search terms settings at
 * construction and can then be switched in memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;
using System.ComponentModel.Composition;

namespace BeldaTia.ConfigManager
{
    [Export(typeof(ISafeSearchStore))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SafeSearchRulesStore : ISafeSearchStore
    {
        private GenericRulesSerializer<Rule> serializer;
        private String safeSearchRulesFilePath;
        private bool isEnabled;

        [ImportingConstructor]
        public SafeSearchRulesStore(IGeneralSettings generalSettings)
        {
            this.safeSearchRulesFilePath = Path.Combine(generalSettings.GetApplicationPath(), @"Data\SafeSearch.xml");
            this.serializer = new GenericRulesSerializer<Rule>(this.safeSearchRulesFilePath);

            SearchTermsSettingsData searchTermsData = generalSettings.GetSearchTermsSettingsData();
            this.isEnabled = true;
            // Without SafeSearchSettings, the store stays enabled.
            if (searchTermsData.SafeSearchSettings != null)
            {
                this.isEnabled = searchTermsData.SafeSearchSettings.IsSafeSearchEnabled;
            }
        }
        
        #region ISafeSearchStore Members

        public IEnumerable<Rule> GetSafeSearchRules()
        {
            List<Rule> result = new List<Rule>();
            if (this.isEnabled)
            {
                // Returns a new list on every call, so callers may change it; while disabled it is
                // empty, not null.
                result.AddRange(this.serializer.GetRulesList());
            }
            return result;
        }

        public void SetStoreEnabledState(bool isEnabled)
        {
            // Changes only this instance's flag. Nothing is saved, so a new instance reads the
            // settings again.
            this.isEnabled = isEnabled;
        }
        #endregion
    }
}
