/*
 * Creates the ServiceStarter that restarts the given BeldaTiaService.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface ServiceStarterFactory
    {
        ServiceStarter CreateServiceStarter(BeldaTiaService service);
    }
}
