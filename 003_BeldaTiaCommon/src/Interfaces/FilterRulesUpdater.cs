/*
 * Single parameterless call that refreshes the filter rules already in place.
 */
namespace BeldaTia.Common.Interfaces
{
	public interface FilterRulesUpdater
	{
		void UpdateExistingFilterRules();
	}
}
