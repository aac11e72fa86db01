/*
 * Turns a star wildcard pattern into a lowercase value and an operator at construction, then
 * renders that pair as either a Contracts or a Common.Data condition through ModelConversion.
 */
using System;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class StringCondition
    {
        private string value;
        private StringOperator stringOperator;

        public string Value
        {
            get
            {
                return this.value;
            }
        }

        public StringOperator Operator
        {
            get
            {
                return this.stringOperator;
            }
        }

        /// <summary>
        /// The value is computed first, so a null string throws in Replace before the operator is
        /// chosen.
        /// </summary>
        public StringCondition(string originalString)
        {
            this.value = this.GetValueFromString(originalString);
            this.stringOperator = this.GetStringOperator(originalString);
        }

		public Contracts.StringCondition AsContractCondition()
		{
			// A pattern made only of stars, such as "**", leaves an empty value, so null is
			// returned instead of a condition; AsRemoteCondition does the same.
			if (string.IsNullOrEmpty(this.Value))
			{
				return null;
			}

			return new Contracts.StringCondition()
			{
				Op = ModelConversion.AsProtectorStringOperator(this.Operator),
				Value = this.Value
			};
		}

        public BeldaTia.Common.Data.StringCondition AsRemoteCondition()
        {
            if (string.IsNullOrEmpty(this.Value))
            {
                return null;
            }

            return new Common.Data.StringCondition()
            {
                Value = this.Value,
                Operator = ModelConversion.AsRemoteStringOperator(this.Operator)
            };
        }

        private StringOperator GetStringOperator(string originalString)
        {
            // A leading star wins: "*abc*" gives EndsWith, "abc*" gives StartsWith, and anything
            // else gives Equal.
            if (originalString.StartsWith("*"))
            {
                return StringOperator.EndsWith;
            }

            if (originalString.EndsWith("*"))
            {
                return StringOperator.StartsWith;
            }

            return StringOperator.Equal;
        }

        private string GetValueFromString(string originalString)
        {
            // Every star is removed, inner ones too, so "Ex*AMple" becomes "example" with Equal.
            string valueWithoutStars = originalString.Replace("*", "");
            return valueWithoutStars.ToLowerInvariant();
        }

    }
}
