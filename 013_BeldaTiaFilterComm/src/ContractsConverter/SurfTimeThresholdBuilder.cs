/*
 * Converts a surf-time threshold from the common data model into a contract Threshold with its
 * SurfTime part filled. The interval is mapped through IntervalConverter. ThresholdValue,
 * expressed in Units, becomes whole minutes through a TimeConverter created with the builder, so
 * 1.5 hours becomes 90.
 */
using Contracts;
using BeldaTia.Common.Data;
using BeldaTia.FilterComm.ContractsConverter;
using SurfTimeThreshold = Contracts.SurfTimeThreshold;
using Threshold = Contracts.Threshold;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class SurfTimeThresholdBuilder : ThresholdBuilder
    {
        private BeldaTia.Common.Data.SurfTimeThreshold original;
        private TimeConverter timeConverter;


        public SurfTimeThresholdBuilder(BeldaTia.Common.Data.SurfTimeThreshold newThreshold)
        {
            this.original = newThreshold;
            timeConverter = new TimeConverter();
        }

        public override Threshold CreateThreshold()
        {
            var convert = new Threshold();
            convert.SurfTime = new SurfTimeThreshold();
            convert.SurfTime.Interval = IntervalConverter.ConvertTimeInterval(original.Interval);
            convert.SurfTime.Limit = timeConverter.ConvertToMinutes(original.ThresholdValue, original.Units);
            return convert;
        }
    }
}
