/*
 * Stateless MEF-exported planner that imports nothing. With Order 7, the highest among these
 * planners, it only asks the communicator to reload user pages when the filter connects.
 */
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
	[Export(typeof(IFilterPlanner))]
    public class FilterUserPagesPlanner : IFilterPlanner
    {
        public string Id
        {
            get
            {
                return "userPagesPlanner";
            }
        }

        public uint Order
        {
            get
            {
                return 7;
            }
        }

        public void OnFilterConnected(IFilterConfigurationCommunicator communicator)
        {
			communicator.ReloadUserPages();
        }
    }
}
