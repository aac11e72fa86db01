/*
 * Pushes an application policies list so that application control policies are reloaded.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IAppControlComm
    {
        void ReloadApplicationControlPolicies(ApplicationPoliciesList policiesList);
    }
}
