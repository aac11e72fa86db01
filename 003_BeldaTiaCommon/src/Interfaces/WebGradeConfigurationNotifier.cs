/*
 * Passes the online lookup enabled state on, as a single bool.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface WebGradeConfigurationNotifier
    {
        void SetOnlineLookupState(bool isEnabled);
    }
}
