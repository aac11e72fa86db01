/*
 * Hands out IFilterConfigurationCommunicator instances; that type is IDisposable.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface IFilterConfigurationCommunicatorFactory
    {
        IFilterConfigurationCommunicator GetCommunicator();
    }
}
