/*
 * Maps an engine type from the common data model to the contract's ScanningEngineType with a
 * switch, one case per supported value.
 */
using System;
using Contracts;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm
{
    static class EngineTypeConverter
    {
        /// <summary>
        /// Only GaldeRel and Antiphishing are supported; any other engine type throws.
        /// </summary>
        public static ScanningEngineType ConvertEngineType(EngineType engineType)
        {
            switch (engineType)
            {
                case EngineType.GaldeRel:
                    return ScanningEngineType.GaldeRel;
                case EngineType.AntiPhishing:
                    return ScanningEngineType.Antiphishing;
                default:
                    // The unsupported value is included in the exception text.
                    throw new ArgumentOutOfRangeException("Cannot convert this engine type: " + engineType);
            }
        }
    }
}
