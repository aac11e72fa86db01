/*
 * Contract to read and replace the agent listener settings as one AgentListenerSettings object.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
	public interface IAgentListenerSettingsManager
	{
		AgentListenerSettings GetSettings();
		void UpdateSettings(AgentListenerSettings settings);
	}
}
