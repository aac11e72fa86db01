/*
 * Converts a common bandwidth threshold into a contract threshold. BandwidthThresholdBuilder maps
 * the interval through the inherited TimeIntervalConverter, the value and unit through
 * BandwidthValueConverter, and the direction through BandwidthTypeConverter. A direction or unit
 * without a table entry makes the lookup throw KeyNotFoundException.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    internal abstract class ThresholdBuilder
    {

        /// <summary>
        /// One converter per builder instance, reached by subclasses through IntervalConverter.
        /// </summary>
        TimeIntervalConverter intervalConverter = new TimeIntervalConverter();

        protected TimeIntervalConverter IntervalConverter { get { return intervalConverter; } }

        public abstract Contracts.Threshold CreateThreshold();

    }

    internal class BandwidthThresholdBuilder : ThresholdBuilder     
    {
        BeldaTia.Common.Data.BandwidthThreshold original;

        BandwidthValueConverter valueConverter;

        public BandwidthThresholdBuilder(BandwidthThreshold newThreshold)
        {
            this.original = newThreshold;
            this.valueConverter = new BandwidthValueConverter();
        }

        public override Contracts.Threshold CreateThreshold()
        {
            
            var result = new Contracts.Threshold();

            result.Bandwidth = new Contracts.BandwidthThreshold();
            result.Bandwidth.Interval = IntervalConverter.ConvertTimeInterval(original.Interval);
            // Limit is always in KB, whatever unit the threshold was given in.
            result.Bandwidth.Limit = valueConverter.GetSizeInKB(original.ThresholdValue, original.Units);
            result.Bandwidth.Type = BandwidthTypeConverter.Convert(original.Direction);

            return result;
        }
    }

    

    internal static class BandwidthTypeConverter
    {
        /// <summary>
        /// Built once when the class is first used and only read afterwards.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<BeldaTia.Common.Data.InetDirection, Contracts.BandwidthType>
            converter = CreateConverter();

        private static Dictionary<InetDirection, Contracts.BandwidthType> CreateConverter()
        {
            return new System.Collections.Generic.Dictionary<BeldaTia.Common.Data.InetDirection, Contracts.BandwidthType>()
            {
                {InetDirection.Download, Contracts.BandwidthType.downloads},
                {InetDirection.All, Contracts.BandwidthType.total},
                {InetDirection.Upload, Contracts.BandwidthType.uploads}
            };
        }

        public static Contracts.BandwidthType Convert(InetDirection input)
        {
            return converter[input];
        }

    }

    internal class BandwidthValueConverter
    {

        public const int multiplier = 1024;
        System.Collections.Generic.Dictionary<BeldaTia.Common.Data.BandwithDataUnits, long> unitsConverter;

        public BandwidthValueConverter()
        {
            unitsConverter = new System.Collections.Generic.Dictionary<BeldaTia.Common.Data.BandwithDataUnits, long>();

            // Factors are relative to KB: GB is 1024*1024, MB is 1024 and KB is 1.
            unitsConverter.Add(BandwithDataUnits.GB, multiplier * multiplier);
            unitsConverter.Add(BandwithDataUnits.KB, 1);
            unitsConverter.Add(BandwithDataUnits.MB, multiplier);
        }

        public long GetSizeInKB(double size, BeldaTia.Common.Data.BandwithDataUnits units)
        {
            // The value is scaled to KB and the cast truncates toward zero, e.g. 2.5 MB gives
            // 2.5*1024 = 2560 and 1.7 KB gives 1.
            var sizeInBytes = size * unitsConverter[units];
            return (long)(sizeInBytes);
        }


    }
}
