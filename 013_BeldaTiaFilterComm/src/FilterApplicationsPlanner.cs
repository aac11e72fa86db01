/*
 * When the filter connects, sends it the full list of applications held in the injected settings,
 * as one IFilterPlanner step.
 */
using System.ComponentModel.Composition;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
    [Export(typeof(IFilterPlanner))]
    public class FilterApplicationsPlanner : IFilterPlanner
    {
        private IApplicationsSettings applicationSettings;

        [ImportingConstructor]
        public FilterApplicationsPlanner(IApplicationsSettings appSettings)
        {
            this.applicationSettings = appSettings;
        }

        public void OnFilterConnected(IFilterConfigurationCommunicator communicator)
        {
            // With no settings injected the step is skipped and the filter receives no application
            // list.
            if (applicationSettings != null)
            {
                communicator.SetApplicationsList(applicationSettings.GetAllApplications());
            }
        }

        public string Id
        {
            get { return "applicationPlanner"; }
        }

        public uint Order
        {
            get { return 1; }
        }
    }
}
