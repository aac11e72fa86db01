/*
 * Extension methods translate the converter's StringOperator and NumericOperator values into two
 * targets: the contracts operators used for protector conditions, and the BeldaTia.Common.Data
 * operators used for remote filters. Each method looks its input up in a static table and throws
 * FilterDataConversionException when the table has no entry. The tables therefore decide which
 * operators each side accepts.
 */
using System;
using System.Collections.Generic;

namespace BeldaTia.FilterComm.ContractsConverter
{
    using BeldaTia.Common.Data;

    static class ModelConversion
    {
        /// <summary>
        /// The contracts side has no Regex entry, so AsProtectorStringOperator rejects Regex while
        /// AsRemoteStringOperator accepts it. StartsWith maps to beginsWith here.
        /// </summary>
        static Dictionary<StringOperator, Contracts.StringOperator> stringOperatorsConvertor = new Dictionary<StringOperator, Contracts.StringOperator>
        {
            {StringOperator.EndsWith, Contracts.StringOperator.endsWith},
            {StringOperator.Equal, Contracts.StringOperator.equal},
            {StringOperator.StartsWith, Contracts.StringOperator.beginsWith}
        };

        static Dictionary<StringOperator, BeldaTia.Common.Data.StringOperator> remoteStringOperatorsConvertor = new Dictionary<StringOperator, BeldaTia.Common.Data.StringOperator>
        {
            {StringOperator.EndsWith, BeldaTia.Common.Data.StringOperator.EndsWith},
            {StringOperator.Equal, BeldaTia.Common.Data.StringOperator.Equal},
            {StringOperator.StartsWith, BeldaTia.Common.Data.StringOperator.StartsWith},
           {StringOperator.Regex, BeldaTia.Common.Data.StringOperator.Regex}
        };

        static Dictionary<NumericOperator, Contracts.NumericOperator> filterNumericOperatorsConvertor = new Dictionary<NumericOperator, Contracts.NumericOperator>
        {
            {NumericOperator.Equal, Contracts.NumericOperator.equal},
            {NumericOperator.GreaterThan, Contracts.NumericOperator.greaterThan},
            {NumericOperator.LessThan, Contracts.NumericOperator.lessThan}
        };

        /// <summary>
        /// Only GreaterThan and LessThan have remote counterparts. Equal converts for contracts but
        /// throws on the remote side.
        /// </summary>
        static Dictionary<NumericOperator, BeldaTia.Common.Data.ReputationOperator> remoteNumericOperatorsConvertor = new Dictionary<NumericOperator, BeldaTia.Common.Data.ReputationOperator>
        {
            {NumericOperator.GreaterThan, BeldaTia.Common.Data.ReputationOperator.BiggerThan},
            {NumericOperator.LessThan, BeldaTia.Common.Data.ReputationOperator.SmallerThan},
        };

        /// <summary>
        /// The ContainsKey check turns a missing entry into FilterDataConversionException instead
        /// of KeyNotFoundException. Enum.GetName returns null for a value outside the enum, so the
        /// message then shows no name.
        /// </summary>
        public static Contracts.StringOperator AsProtectorStringOperator(this StringOperator input)
        {
            if (stringOperatorsConvertor.ContainsKey(input))
            {
                return stringOperatorsConvertor[input];
            }
            throw new FilterDataConversionException(string.Format("unknown string operator: {0} on contracts string operators", Enum.GetName(typeof(StringOperator), input)));
        }

        public static BeldaTia.Common.Data.StringOperator AsRemoteStringOperator(this StringOperator input)
        {
            if (remoteStringOperatorsConvertor.ContainsKey(input))
            {
                return remoteStringOperatorsConvertor[input];
            }
            throw new FilterDataConversionException(string.Format("unknown string operator: {0} on remote string operators", Enum.GetName(typeof(StringOperator), input)));
        }

        /// <summary>
        /// Uses the same lookup-then-throw pattern as the string converters, over the three-entry
        /// numeric table.
        /// </summary>
        public static Contracts.NumericOperator AsProtectorNumericOperator(this NumericOperator input)
        {
            if (filterNumericOperatorsConvertor.ContainsKey(input))
            {
                return filterNumericOperatorsConvertor[input];
            }
            throw new FilterDataConversionException(string.Format("unknown string operator: {0} on contracts string operators", Enum.GetName(typeof(NumericOperator), input)));
        }

        /// <summary>
        /// Example: NumericOperator.GreaterThan gives ReputationOperator.BiggerThan, while
        /// NumericOperator.Equal throws.
        /// </summary>
        public static BeldaTia.Common.Data.ReputationOperator AsRemoteNumericOperator(this NumericOperator input)
        {
            if (remoteNumericOperatorsConvertor.ContainsKey(input))
            {
                return remoteNumericOperatorsConvertor[input];
            }
            throw new FilterDataConversionException(string.Format("unknown string operator: {0} on remote string operators", Enum.GetName(typeof(NumericOperator), input)));
        }
    }
}
