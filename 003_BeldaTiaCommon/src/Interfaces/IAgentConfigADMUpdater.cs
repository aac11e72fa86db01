/*
 * Contract with a single update call that takes no arguments and returns nothing.
 */
namespace BeldaTia.Common.Interfaces
{
	public interface IAgentConfigADMUpdater
	{
		void UpdateConfigADM();
	}
}
