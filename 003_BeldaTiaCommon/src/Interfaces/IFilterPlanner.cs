/*
 * Filter participant with an Id and an unsigned Order, called back once a communicator is
 * connected.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface IFilterPlanner
    {
        string Id { get; }

        uint Order { get; }

        void OnFilterConnected(IFilterConfigurationCommunicator communicator);
    }
}
