/*
 * Converts a surf-time amount into whole minutes using a per-unit multiplier table built in the
 * constructor.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;
using BeldaTia.FilterComm.ContractsConverter;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class TimeConverter
    {
        private Dictionary<SurfTimeUnits, int> converter;

        public TimeConverter()
        {
            converter = new Dictionary<SurfTimeUnits, int>();
            converter.Add(SurfTimeUnits.Minutes, 1);
            converter.Add(SurfTimeUnits.Hours, 60);
        }

        public int ConvertToMinutes(double value, SurfTimeUnits units)
        {
            // The product is truncated toward zero: 0.75 hours gives 45, and 0.5 minutes gives 0.
            // A unit missing from the table throws KeyNotFoundException.
            return (int) (value*converter[units]);
        }
    }
}
