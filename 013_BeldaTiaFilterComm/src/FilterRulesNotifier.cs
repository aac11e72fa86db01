/*
 * Pushes rule changes to the filter outside the connection-time planners, as one shared MEF
 * instance exported under both RulesNotifier and FilterRulesUpdater. Each public method first
 * changes the relevant store, then a send step takes a new communicator from the factory, opens
 * its channel, sends the complete rule set and disposes the communicator. Safe search changes
 * resend the general rules, while routing changes resend only the routing rules.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(RulesNotifier))]
    [Export(typeof(FilterRulesUpdater))]
    public class FilterRulesNotifier : RulesNotifier, FilterRulesUpdater
    {
        private IRoutingRulesStore routingRulesSettings;
        private ISafeSearchStore safeSearchStore;
        IFilterConfigurationCommunicatorFactory commFactory;
        private IFilterRulesSettings rulesStore;

        [ImportingConstructor]
        public FilterRulesNotifier(IRoutingRulesStore routingRulesSettings,
            ISafeSearchStore safeSearchStore,
            IFilterConfigurationCommunicatorFactory commFactory,
            IFilterRulesSettings rulesStore)
        {
            this.routingRulesSettings = routingRulesSettings;
            this.safeSearchStore = safeSearchStore;
            this.commFactory = commFactory;
            this.rulesStore = rulesStore;
        }

        public void SetEnabledStateForSafeSearch(bool newState)
        {
            this.safeSearchStore.SetStoreEnabledState(newState);
            // The new state is stored first, and the resend reads the rules only after that.
            this.UpdateExistingFilterRules();
        }

        public void SetEnabledStateForRouting(bool isEnabled)
        {
            if (isEnabled)
            {
                this.routingRulesSettings.EnableRouting();
            }
            else
            {
                this.routingRulesSettings.DisableRouting();
            }

            this.UpdateRoutingRules();
        }

        public void UpdateExistingFilterRules()
        {
            using (var communicator = this.commFactory.GetCommunicator())
            {
                // The version token is the local clock in ticks, 100-nanosecond units since year
                // 1, so a later send carries a larger token unless the clock moves back.
                long versionToken = System.DateTime.Now.Ticks;
                communicator.OpenCommunicationChannel();
                communicator.SetRules(this.rulesStore.GetAllRules().ToList(), versionToken);
            }
        }

        private void UpdateRoutingRules()
        {
            using (var communicator = this.commFactory.GetCommunicator())
            {
                communicator.OpenCommunicationChannel();
                communicator.SetRoutingRules(this.routingRulesSettings.GetRules().ToList());
            }
        }
    }
}
