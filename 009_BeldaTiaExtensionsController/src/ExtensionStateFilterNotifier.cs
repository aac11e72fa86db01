/*
 * Tells the filter which channel an antivirus engine now uses, through a communicator obtained
 * fresh for each notification and disposed after it.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController
{
    class ExtensionStateFilterNotifier : ExtensionStateNotifier
    {
        IFilterConfigurationCommunicatorFactory filterChannelFactory;

        /// <summary>
        /// Only BitDefender and Kaspersky have filter counterparts; NotifyExtensionState ignores
        /// every other engine type without contacting the filter.
        /// </summary>
        static Dictionary<EngineType, AntivirusEngine> engineConvertor = new Dictionary<EngineType, AntivirusEngine>()
        {
           { EngineType.BitDefender, AntivirusEngine.BitDefender },
           { EngineType.Kaspersky, AntivirusEngine.Kaspersky }
        };

        public ExtensionStateFilterNotifier(IFilterConfigurationCommunicatorFactory filterChannelFactory)
        {
            this.filterChannelFactory = filterChannelFactory;
        }

        public void NotifyExtensionState(string avChannelId, EngineType engine)
        {
            if (engineConvertor.ContainsKey(engine))
            {
                // The using block disposes the communicator even when ChangeAVEngineChannel
                // throws, and the exception then reaches the caller.
                using (IFilterConfigurationCommunicator communicator = filterChannelFactory.GetCommunicator())
                {
                    communicator.ChangeAVEngineChannel(engineConvertor[engine], avChannelId);
                }
            }
        }
    }
}
