/*
 * Maps the common AntivirusEngine value to the contract engine type through a fixed dictionary.
 */
using BeldaTia.Common.Data;
using System.Collections.Generic;

namespace BeldaTia.FilterComm
{
    public class ConfigurationsConverter
    {
        public Contracts.AVEngineType Convert(AntivirusEngine input)
        {
            // Only BitDefender and Kaspersky are mapped; any other value makes the indexer throw
            // KeyNotFoundException.
            return avConverter[input];
        }

        private Dictionary<AntivirusEngine, Contracts.AVEngineType> avConverter = new Dictionary<AntivirusEngine, Contracts.AVEngineType>()
        {
            {AntivirusEngine.BitDefender, Contracts.AVEngineType.BitDefender},
            {AntivirusEngine.Kaspersky, Contracts.AVEngineType.Kaspersky}
        };
    }
}
