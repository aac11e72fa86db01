/*
 * MEF-exported planner that, on filter connection, switches MIME sniffing on and then, when file
 * type settings were injected, sends the built-in and custom file type lists together in one call.
 */
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
    [Export(typeof(IFilterPlanner))]
    public class FilterFileTypesPlanner : IFilterPlanner
    {
        private IFileTypesSettings fileTypesSettings;
        private CustomFileTypesSettings customFileTypesSettings;

        [ImportingConstructor]
        public FilterFileTypesPlanner(IFileTypesSettings fileTypesSettings, CustomFileTypesSettings customFileTypesSettings)
        {
            this.fileTypesSettings = fileTypesSettings;
            this.customFileTypesSettings = customFileTypesSettings;
        }

        public string Id
        {
            get
            {
                return "fileTypesPlanner";
            }
        }

        public uint Order
        {
            get
            {
                // FilterHttpsSettingsPlanner also returns Order 2.
                return 2;
            }
        }

        public void OnFilterConnected(IFilterConfigurationCommunicator communicator)
        {
            //this action should always take place
            communicator.ToggleMimeSniffing(true);

            // The null guard covers only fileTypesSettings; sniffing has already been enabled
            // either way.
            if (this.fileTypesSettings != null)
            {
                communicator.SetMimeTypes(fileTypesSettings.ListAvailableFileTypes(), customFileTypesSettings.GetAvailableFileTypes());
            }
        }
    }
}
