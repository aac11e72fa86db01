/*
 * Contract that hands callers an AgentMessageCollectorSettings instance on request.
 */
namespace BeldaTia.MessageCollector
{
    public interface IAgentMessageCollectorSettingsProvider
    {
        AgentMessageCollectorSettings GetSettings();
    }
}
