using System;
using System.ComponentModel.Composition;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.Core
{
    /// <summary>
    /// Gives a starter per product service; the starters control the Windows services through
    /// ServicesController.
    /// </summary>
    [Export(typeof(ServiceStarterFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    internal class ServiceStarterFactoryPart : ServiceStarterFactory
    {
        public ServiceStarter CreateServiceStarter(BeldaTiaService service)
        {
            return new WindowsServiceStarter(service);
        }
    }

    /// <summary>
    /// Restarts one service: stop, wait for it to stop, start, wait for it to run. The services of
    /// the installed edition are read when the restart begins (ServicesController's constructor).
    /// </summary>
    internal class WindowsServiceStarter : ServiceStarter
    {
        private readonly BeldaTiaService service;

        public WindowsServiceStarter(BeldaTiaService service)
        {
            this.service = service;
        }

        public void Restart()
        {
            var controller = new ServicesController();
            controller.InitiateServiceStop(this.service);
            controller.WaitForServiceToStop(this.service);
            controller.InitiateServiceStart(this.service);
            if (!controller.WaitForServiceToStart(this.service))
            {
                throw new InvalidOperationException(string.Format("The service {0} did not start", this.service.ToServiceName()));
            }
        }
    }
}
