/*
 * Contract for a socket listener with separate initialization, start and stop steps.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface ISocketListener
    {
        void Init();

        void StartListening();

        void StopListening();
    }
}
