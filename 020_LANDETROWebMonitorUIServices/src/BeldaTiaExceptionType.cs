/*
 * Lists exception categories: filter rules, agent rules, service controller, other.
 */
namespace LANDETRO.WebMonitor.UI.Services
{
    public enum BeldaTiaExceptionType
    {
        FilterRules,
        AgentRules,
        ServiceController,
        Other

    }
}
