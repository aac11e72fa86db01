/*
 * Passes new enabled states on for safe search and for routing rules.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface RulesNotifier
    {
        void SetEnabledStateForSafeSearch(bool newState);
        void SetEnabledStateForRouting(bool newState);
    }
}
