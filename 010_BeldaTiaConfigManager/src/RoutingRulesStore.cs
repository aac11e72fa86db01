using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Serves search routing rules from file, returning them only while routing is enabled.
    /// </summary>
    [Export(typeof(IRoutingRulesStore))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class RoutingRulesStore : IRoutingRulesStore
    {
        private bool isEnabled;
        IGenericRulesSerializer<RoutingRule> serializer;
        private IFilterConfigurationCommunicatorFactory commFactory;

        [ImportingConstructor]
        public RoutingRulesStore(IGeneralSettings generalSettings, IFilterConfigurationCommunicatorFactory commFactory)
        {
            // Rules are read from disk on every GetRules call, not cached.
            string appPath = generalSettings.GetApplicationPath();
            string filePath = Path.Combine(appPath, "Data\\GoogleRoutingRules.xml");
            serializer = new GenericRulesSerializer<RoutingRule>(filePath);
            InitializeIsEnabled(generalSettings);
            this.commFactory = commFactory;
        }

        /// <summary>
        /// Initializes the isEnabled attribute according to the contents of
        /// the given general setting data. If the GoogleSearchSettings member
        /// or the DisableEncryptedGoogleSearch are null, isEnabled will be set
        /// to false. If the DisableEncryptedGoogleSearch is true, it is stored
        /// in the isEnabled attribute. This method is invoked in the constructor.
        /// </summary>
        /// <param name="generalSettings">The IGeneralSettigns implementation used.</param>
        private void InitializeIsEnabled(IGeneralSettings generalSettings)
        {
            // Routing defaults to off unless the search settings explicitly disable encrypted
            // search.
            var searchTermsSettingsData = generalSettings.GetSearchTermsSettingsData();
            this.isEnabled = false;
            if (searchTermsSettingsData.GoogleSearchSettings != null)
            {
                this.isEnabled = searchTermsSettingsData.GoogleSearchSettings.DisableEncryptedGoogleSearch;
            }
        }

        /// <summary>
        /// For testing purposes, allows for injection of a different serializer as rules source.
        /// </summary>
        /// <param name="newSerializer">The serializer to load rules from.</param>
        public RoutingRulesStore(IGenericRulesSerializer<RoutingRule> newSerializer, IFilterConfigurationCommunicatorFactory commFactory)
        {
            this.isEnabled = true;
            serializer = newSerializer;
            this.commFactory = commFactory;
        }

        /// <summary>
        /// See <see /cref="IRoutingRulesStore"/> for details.
        /// </summary>
        public IEnumerable<RoutingRule> GetRules()
        {
            // While disabled, this returns an empty list rather than null.
            List<RoutingRule> result = new List<RoutingRule>();
            if (this.isEnabled)
            {
                result.AddRange(serializer.GetRulesList());
                this.AddSchemeTerminator(result);
            }
            return result;
        }

        /// <summary>
        /// Per-rule state is not supported here, and both accessors always throw.
        /// </summary>
        public void SetRuleState(Guid id, bool newState)
        {
            throw new NotSupportedException();
        }

        public bool GetRuleState(Guid id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// See <see /cref="IRoutingRulesStore"/> for details.
        /// </summary>
        public void EnableRouting()
        {
            this.isEnabled = true;
        }

        /// <summary>
        /// See <see /cref="IRoutingRulesStore"/> for details.
        /// </summary>
        public void DisableRouting()
        {
            this.isEnabled = false;
        }

        /// <summary>
        /// Adds terminators (://) to schemes in the rules.
        /// The with terminator schemes are necessary for the serialization. When an
        /// agent retrieves the proxified url, the terminator scheme is stripped.
        /// </summary>
        /// <param name="rules">The rules to add the terminators to.</param>
        private void AddSchemeTerminator(IEnumerable<RoutingRule> rules)
        {
            foreach (var rule in rules)
            {
                this.AddSchemeTerminator(rule);
            }
        }

        /// <summary>
        /// Adds terminators (://) to schemes in a single rule.
        /// The with terminator schemes are necessary for the serialization. When an
        /// agent retrieves the proxified url, the terminator scheme is stripped.
        /// </summary>
        /// <param name="rule">The rule to add terminators to.</param>
        private void AddSchemeTerminator(RoutingRule rule)
        {
            if (rule.Destination != null)
            {
                foreach (var destination in rule.Destination)
                {
                    if (destination is DecomposedUrlFilter)
                    {
                        this.AddSchemeTerminator(destination as DecomposedUrlFilter);
                    }
                }
            }
        }

        /// <summary>
        /// Adds terminators (://) to schemes in a decomposed url filter.
        /// The with terminator schemes are necessary for the serialization. When an
        /// agent retrieves the proxified url, the terminator scheme is stripped.
        /// </summary>
        /// <param name="filter">The filter to add terminators to.</param>
        private void AddSchemeTerminator(DecomposedUrlFilter filter)
        {
            //Schemes terminators are only needed in routing rules at the moment
            if (filter.Schemes != null)
            {
                var schemesList = new SchemesList();
                foreach (var scheme in filter.Schemes)
                {
                    schemesList.Add(string.Format("{0}://", scheme));
                }
                filter.Schemes = schemesList;
            }
        }
    }
}
