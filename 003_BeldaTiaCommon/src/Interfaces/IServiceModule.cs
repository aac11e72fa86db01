/*
 * Contract for a module with separate start and stop calls.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface IServiceModule
    {
        void Start();

        void Stop();
    }
}
