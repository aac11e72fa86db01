namespace BeldaTia.MessageCollector
{
    /// <summary>
    /// The settings the agent message collector runs with, as an
    /// <see cref="IAgentMessageCollectorSettingsProvider"/> supplies them.
    /// </summary>
    public class AgentMessageCollectorSettings
    {
    }
}
