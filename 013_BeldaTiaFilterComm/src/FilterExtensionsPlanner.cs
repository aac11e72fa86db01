/*
 * MEF-exported planner whose whole connection-time action is to tell the injected extensions
 * notifier that the filter restarted; the communicator it receives is not used.
 */
using System.ComponentModel.Composition;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
    [Export(typeof(IFilterPlanner))]
    public class FilterExtensionsPlanner : IFilterPlanner
    {
        private ExtensionsEngineStateNotifier extensionsNotifier;

        [ImportingConstructor]
        public FilterExtensionsPlanner(ExtensionsEngineStateNotifier extensionNotifier)
        {
            this.extensionsNotifier = extensionNotifier;
        }

        public string Id
        {
            get
            {
                return "extensionsPlanner";
            }
        }

        public uint Order
        {
            get
            {
                // Order 5 places it between the rules planner at 4 and the download window planner
                // at 6.
                return 5;
            }
        }

        public void OnFilterConnected(IFilterConfigurationCommunicator communicator)
        {
            this.extensionsNotifier.TriggerOnFilterRestart();
        }
    }
}
