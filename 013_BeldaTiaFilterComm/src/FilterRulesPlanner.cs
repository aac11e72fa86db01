/*
 * MEF-exported planner that, on filter connection, sends every rule from the rules settings with a
 * version token, returning Order 4.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
    [Export(typeof(IFilterPlanner))]
    public class FilterRulesPlanner : IFilterPlanner
    {
        IFilterRulesSettings rulesSettings;

        [ImportingConstructor]
        public FilterRulesPlanner(IFilterRulesSettings settings)
        {
            this.rulesSettings = settings;
        }

        public string Id
        {
            get
            {
                return "rulesPlanner";
            }
        }

        public uint Order
        {
            get
            {
                return 4;
            }
        }

        public void OnFilterConnected(IFilterConfigurationCommunicator communicator)
        {
            // Uses the same DateTime.Now.Ticks token as FilterRulesNotifier; no channel is opened
            // here, and the communicator is used as handed in.
            communicator.SetRules(this.rulesSettings.GetAllRules().ToList(), System.DateTime.Now.Ticks);
        }
    }
}
