/*
 * Starts or stops redirection, and reports as a bool whether the configured filters check out.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface IBeldaTiaShieldController
    {
        void StartRedirection();

        void StopRedirection();

        bool CheckConfiguredFilters();
    }
}
