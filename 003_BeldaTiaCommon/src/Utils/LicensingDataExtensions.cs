/*
 * Extension methods that turn the engine states in licensing information into lists of engine
 * types, split by whether each engine's flag is true or false. The LicensingChangeArgs overloads
 * read args.Information and then either delegate to the LicensingInformation versions or repeat
 * the same checks.
 */
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Common.Utils
{
    public static class LicensingDataExtensions
    {
        public static List<EngineType> GetValidEngines(this LicensingChangeArgs args)
        {
            return args.Information.GetValidEngines();
        }

        public static List<EngineType> GetValidControllableEngines(this LicensingChangeArgs args)
        {
            return args.Information.GetValidControllableEngines();
        }

        public static List<EngineType> GetValidEngines(this LicensingInformation information)
        {
            List<EngineType> engines = new List<EngineType>();
            // A null at any step of this chain yields an empty list, never null.
            if (information != null && information.Limitations != null && information.Limitations.EnginesState != null)
            {
                // The result follows the enumeration order of EnginesState, keeping each entry
                // whose flag is true.
                foreach (KeyValuePair<EngineType, bool> engine in information.Limitations.EnginesState)
                {
                    if (engine.Value)
                    {
                        engines.Add(engine.Key);
                    }
                }
            }
            return engines;
        }

        public static List<EngineType> GetValidControllableEngines(this LicensingInformation information)
        {
            // Returns the same list as GetValidEngines without the Patch engine.
            return information.GetValidEngines().Where(engine => engine != EngineType.Patch).ToList();
        }

        public static List<EngineType> GetNotLicensedEngines(this LicensingChangeArgs args)
        {
            List<EngineType> engines = new List<EngineType>();
            // args itself must not be null. Only Information and the objects below it are checked.
            LicensingInformation info = args.Information;
            if (info != null && info.Limitations != null && info.Limitations.EnginesState != null)
            {
                foreach (KeyValuePair<EngineType, bool> engine in info.Limitations.EnginesState)
                {
                    // This is the inverse of GetValidEngines: only entries whose flag is false are
                    // kept.
                    if (!engine.Value)
                    {
                        engines.Add(engine.Key);
                    }
                }
            }
            return engines;
        }
    }
}
