/*
 * Picks a threshold builder from the runtime type of the input and returns that builder's contract
 * Threshold. A null input yields null.
 */
using Contracts;
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;
using BeldaTia.FilterComm.ContractsConverter;
using BandwidthThreshold = BeldaTia.Common.Data.BandwidthThreshold;
using SurfTimeThreshold = BeldaTia.Common.Data.SurfTimeThreshold;

namespace BeldaTia.FilterComm.ContractsConverter
{
    static class ThresholdBuilderFactory
    {
        private static Dictionary<Type, Type> typeCorrespondent = new Dictionary<Type, Type>
        {
            {typeof(BandwidthThreshold), typeof(BandwidthThresholdBuilder)},
            {typeof(SurfTimeThreshold), typeof(SurfTimeThresholdBuilder)}
        };

        public static Contracts.Threshold CreateThreshold(Common.Data.Threshold input)
        {
            if (input == null)
            {
                return null;
            }

            // The lookup uses the exact runtime type, so a subclass of a listed threshold type is
            // not matched and throws here.
            if (!typeCorrespondent.ContainsKey(input.GetType()))
            {
                throw new FilterDataConversionException("unknown threshold type");
            }

            // Activator passes the input as the single constructor argument. Each builder type in
            // the table therefore needs a one-argument constructor that accepts its threshold
            // type.
            var thresholdBuilder = (ThresholdBuilder) Activator.CreateInstance(typeCorrespondent[input.GetType()], input);
            return thresholdBuilder.CreateThreshold();
        }
    }
}
