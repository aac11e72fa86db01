/*
 * MEF-exported planner that, on filter connection, sends the routing rules from the injected store
 * as a list, or writes a warning trace when no store was injected; it returns Order 3.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
    [Export(typeof(IFilterPlanner))]
    public class FilterRoutingRulesPlanner : IFilterPlanner
    {
        IRoutingRulesStore routingRulesSettings;

        [ImportingConstructor]
        public FilterRoutingRulesPlanner(IRoutingRulesStore routingRulesSettings)
        {
            this.routingRulesSettings = routingRulesSettings;
        }

        public string Id
        {
            get
            {
                return "routingPlanner";
            }
        }

        public uint Order
        {
            get
            {
                return 3;
            }
        }

        public void OnFilterConnected(IFilterConfigurationCommunicator communicator)
        {
            if (routingRulesSettings != null)
            {
                // ToList materializes whatever GetRules returns before it goes to the
                // communicator.
                communicator.SetRoutingRules(routingRulesSettings.GetRules().ToList());
            }
            else
            {
                // Only a trace warning is written; nothing is sent and no exception reaches the
                // caller.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "found empty routing rules settings, while trying to send routing rules to protector filter");
            }
        }
    }
}
