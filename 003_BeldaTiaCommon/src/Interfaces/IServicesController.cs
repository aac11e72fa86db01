using System.ServiceProcess;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    /// <summary>
    /// The Wait methods return whether services reached the state in time; the Initiate methods do
    /// not wait.
    /// </summary>
    public interface IServicesController
    {
        bool WaitForServicesToStart();

        bool WaitForServicesToStop();

        void InitiateServicesStart();

        void InitiateServicesStop();

        /// <summary>
        /// Overload taking a raw service name rather than a BeldaTiaService value.
        /// </summary>
        bool WaitForServiceToStart(string serviceName);

        void InitiateServiceStart(BeldaTiaService service);

        void InitiateServiceStop(BeldaTiaService service);

        bool WaitForServiceToStart(BeldaTiaService service);
    }
}
