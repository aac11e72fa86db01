/*
 * Contract exposing only a start and a stop operation.
 */
namespace BeldaTia.ExtensionsController
{
    public interface ConnectivityPlanner
    {
        void Start();

        void Stop();
    }
}
