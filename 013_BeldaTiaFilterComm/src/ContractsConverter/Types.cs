/*
 * Operator enums used by the converter, and the interface through which URI sub-conditions add
 * themselves to a Contracts.Condition parent.
 */
using BeldaTia.Common;

namespace BeldaTia.FilterComm.ContractsConverter
{
	public enum NumericOperator
	{
		Equal,
		LessThan,
		GreaterThan
	}

	public enum StringOperator
	{
		Equal,
		StartsWith,
		EndsWith,
        Regex
	}

    internal interface UriSubCondition
    {
        void AddProtectorConditionToParent(Contracts.Condition parentCondition);
    }
}
