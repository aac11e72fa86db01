/*
 * Carries the anonymization on/off state to the filter when the setting is toggled and when a
 * filter connection is established. It is exported both as the AnonymizationStatusController and
 * as an IFilterPlanner with a shared creation policy, so one instance serves both roles.
 */
using System.ComponentModel.Composition;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
    [Export(typeof(AnonymizationStatusController))]
    [Export(typeof(IFilterPlanner))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class FilterAnonymizationStatusHandler : AnonymizationStatusController, IFilterPlanner
    {
        private IGeneralSettings generalSettings;
        private IFilterConfigurationCommunicatorFactory configurationsChannelFactory;

        [ImportingConstructor]
        public FilterAnonymizationStatusHandler(IGeneralSettings generalSettings,
                                                IFilterConfigurationCommunicatorFactory configurationsChannelFactory)
        {
            this.generalSettings = generalSettings;
            this.configurationsChannelFactory = configurationsChannelFactory;
        }

        public string Id
        {
            get 
            {
                return "filterAnonymizationStatusPlanner";
            }
        }

        public uint Order
        {
            get { return 1; }
        }
        

        public void HandleStatusToggle(bool isEnabled)
        {
            // Gets a new communicator from the factory and opens it before sending. The using
            // block disposes it even if the toggle call throws.
            using (var channel = configurationsChannelFactory.GetCommunicator())
            {
                channel.OpenCommunicationChannel();
                channel.ToggleAnonymization(isEnabled);
            }
        }

        /// <summary>
        /// Uses the communicator it is given rather than creating one, and sends the stored setting
        /// so a newly connected filter matches it.
        /// </summary>
        public void OnFilterConnected(IFilterConfigurationCommunicator communicator)
        {
            var status = generalSettings.GetAnonimizationSettings();
            communicator.ToggleAnonymization(status.Enabled);
        }
    }
}
