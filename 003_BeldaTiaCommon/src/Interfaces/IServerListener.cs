/*
 * Start and stop pair for a server's listening.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface IServerListener
    {
        void StartListening();

        void StopListening();
    }
}
