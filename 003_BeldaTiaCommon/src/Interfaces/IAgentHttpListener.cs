/*
 * Start and stop pair that controls the agent's HTTP listening.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface IAgentHttpListener
    {
        void StartListening();

        void StopListening();
    }
}
