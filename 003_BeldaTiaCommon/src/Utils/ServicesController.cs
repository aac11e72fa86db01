/*
 * Starts, stops and waits on a fixed set of Windows services chosen once, at construction, from a
 * registry version value. The bulk methods walk that cached list, starting in list order and
 * stopping in reverse order; the per-service overloads map a BeldaTiaService value to one entry of
 * the same list. Initiate methods only send the Start or Stop command, retrying up to three times,
 * and return without waiting; the WaitFor methods then block up to three minutes per service for
 * the target status. A stop that does not complete in time is followed by killing the service's
 * process, found through its registry ImagePath.
 */
namespace BeldaTia.Common.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.ServiceProcess;
    using BeldaTia.Common.Data;
    using BeldaTia.Common.Interfaces;

    public class ServicesController : IServicesController
    {
        /// <summary>
        /// Controllers cached by the constructor and never rebuilt, so every status read depends on
        /// the Refresh calls the methods make first.
        /// </summary>
        private List<ServiceController> services;

        public ServicesController()
        {
            // Reads the registry and enumerates all installed services here, so construction
            // throws when the version value matches no known case.
            this.services = this.GetServiceControllers();
        }

        /// <summary>
        /// Sends Start to each cached service in list order, one after another; each StartService
        /// call can first block on a StartPending service before moving on to the next.
        /// </summary>
        public void InitiateServicesStart()
        {
            Log.Trace.TraceInformation("Initiating start for {0} services", this.services.IsNullOrEmpty() ? "0" : this.services.Count().ToString());

            if (!this.services.IsNullOrEmpty())
            {
                for (int i = 0; i < this.services.Count(); i++)
                {
                    this.StartService(this.services[i]);
                }
            }
        }

        public void InitiateServicesStop()
        {
            Log.Trace.TraceInformation("Initiating stop for {0} services", this.services.IsNullOrEmpty() ? "0" : this.services.Count().ToString());

            if (!this.services.IsNullOrEmpty())
            {
                // Walks backwards so services are stopped in the reverse of the order
                // InitiateServicesStart uses.
                for (int i = this.services.Count() - 1; i >= 0; i--)
                {
                    this.StopService(this.services[i]);
                }
            }
        }

        /// <summary>
        /// Blocks up to three minutes per service in turn, so with two services the worst case is
        /// about six minutes; returns false at the first service that does not reach Running,
        /// leaving later ones unchecked.
        /// </summary>
        public bool WaitForServicesToStart()
        {
            TimeSpan waitTimeToStart = new TimeSpan(0, 3, 0);

            foreach (var service in this.services)
            {
                try
                {
                    service.Refresh();
                    service.WaitForStatus(ServiceControllerStatus.Running, waitTimeToStart);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceInformation("The service {0} cannot be started: {1}", service.ServiceName, ex);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Waits on every service even after one fails, because each failure is handled by killing
        /// that service's process; the result is true in all cases.
        /// </summary>
        public bool WaitForServicesToStop()
        {
            TimeSpan waitTimeToStop = new TimeSpan(0, 3, 0);

            foreach (var service in this.services)
            {
                this.WaitForServiceToStop(waitTimeToStop, service);
            }

            return true;
        }

        /// <summary>
        /// Looks up the name case-insensitively among the cached services only; a name not in that
        /// list returns false at once without waiting.
        /// </summary>
        public bool WaitForServiceToStart(string serviceName)
        {
            TimeSpan waitTimeToStart = new TimeSpan(0, 3, 0);
            var service = this.services.FirstOrDefault(s => string.Compare(s.ServiceName, serviceName, StringComparison.InvariantCultureIgnoreCase) == 0);

            if (service.IsNotNull())
            {
                try
                {
                    service.Refresh();
                    service.WaitForStatus(ServiceControllerStatus.Running, waitTimeToStart);
                    return true;
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceInformation("The service {0} cannot be started: {1}", serviceName, ex);
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Precondition: the value must map to a service found at construction, because
        /// GetServiceController returns null otherwise and StartService then has no controller to
        /// work on.
        /// </summary>
        public void InitiateServiceStart(BeldaTiaService service)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "initiating service start for {0}", service);
            var serviceController = this.GetServiceController(service);
            this.StartService(serviceController);
        }

        public void InitiateServiceStop(BeldaTiaService service)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "initiating service stop for {0}", service);
            var serviceController = this.GetServiceController(service);
            this.StopService(serviceController);
        }

        /// <summary>
        /// Resolves the enum to a controller, then reuses the name-based overload so both paths
        /// share the three-minute wait and the false-on-failure result.
        /// </summary>
        public bool WaitForServiceToStart(BeldaTiaService service)
        {
            var serviceController = this.GetServiceController(service);
            return this.WaitForServiceToStart(serviceController.ServiceName);
        }

        /// <summary>
        /// Same three-minute wait as the bulk stop; a timeout leads to the process kill and the
        /// method still returns true.
        /// </summary>
        public bool WaitForServiceToStop(BeldaTiaService service)
        {
            var serviceController = this.GetServiceController(service);
            TimeSpan waitTimeToStop = new TimeSpan(0, 3, 0);
            return this.WaitForServiceToStop(waitTimeToStop, serviceController);
        }

        /// <summary>
        /// Gives a service that is still starting up to Constants.WaitIntervalToChangePendingState
        /// to reach Running; a timeout or other failure is swallowed so the caller goes on with
        /// whatever status it refreshes next.
        /// </summary>
        private void WaitToChangeStartPendingState(ServiceController service)
        {
            service.Refresh();

            if (service.Status == ServiceControllerStatus.StartPending)
            {
                try
                {
                    service.WaitForStatus(ServiceControllerStatus.Running, Constants.WaitIntervalToChangePendingState);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Any exception from the wait, including a timeout, is logged and answered by killing the
        /// service's process; the method returns true either way.
        /// </summary>
        private bool WaitForServiceToStop(TimeSpan waitTimeToStop, ServiceController service)
        {
            try
            {
                service.Refresh();
                service.WaitForStatus(ServiceControllerStatus.Stopped, waitTimeToStop);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceInformation("The service {0} cannot be stopped: {1}", service.ServiceName, ex);
                this.KillProcessForService(service.ServiceName);
            }

            return true;
        }

        /// <summary>
        /// Only a service that is Stopped after the pending wait gets a Start command; Running,
        /// Paused or still-pending services are left as they are, with only their state logged.
        /// </summary>
        private void StartService(ServiceController serviceController)
        {
            this.WaitToChangeStartPendingState(serviceController);
            serviceController.Refresh();

            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "The starting service {0} initial state is {1}", serviceController.ServiceName, serviceController.Status);

            if (serviceController.Status == ServiceControllerStatus.Stopped)
            {
                // Up to three attempts; the first Start that does not throw ends the loop, and
                // three failures are only logged, never rethrown.
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        serviceController.Start();
                        Log.Trace.TraceInformation("The start command was successfull sent to {0}", serviceController.ServiceName);
                        break;
                    }
                    catch (Exception ex)
                    {
                        Log.Trace.TraceInformation("The service {0} cannot be started: {1}", serviceController.ServiceName, ex);
                    }
                }
            }
        }

        private void StopService(ServiceController service)
        {
            // Waiting out StartPending first matters here because only a Running service is sent
            // Stop; without it a service caught mid-start would be skipped.
            this.WaitToChangeStartPendingState(service);
            service.Refresh();

            Log.Trace.TraceInformation("The service {0} status is: {1}", service.ServiceName, service.Status);

            if (service.Status == ServiceControllerStatus.Running)
            {
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        service.Stop();
                        Log.Trace.TraceInformation("The stop command was successfully sent to {0}", service.ServiceName);
                        break;
                    }
                    catch (Exception ex)
                    {
                        Log.Trace.TraceInformation("The service {0} cannot be stopped: {1}", service.ServiceName, ex);
                    }
                }
            }
        }

        private void WaitToChangeStopPendingState(ServiceController service)
        {
            service.Refresh();

            if (service.Status == ServiceControllerStatus.StopPending)
            {
                try
                {
                    service.WaitForStatus(ServiceControllerStatus.Stopped, Constants.WaitIntervalToChangePendingState);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Derives the process name from the service's registry ImagePath: for a value of
        /// "C:\Dir\svc.exe" with its quotes, the quotes are trimmed, the file name is svc.exe, and
        /// removing the extension leaves svc.
        /// </summary>
        private void KillProcessForService(string serviceName)
        {
            var path = Path.Combine("SYSTEM\\CurrentControlSet\\Services", serviceName);
            var pathRaw = new RegistryHelper().GetValue(path, "ImagePath").Trim(new[] { '\"' });
            var fileInfo = new FileInfo(pathRaw);
            var processName = fileInfo.Name.Replace(fileInfo.Extension, string.Empty);

            var allProcesses = Process.GetProcessesByName(processName).ToList();

            if (allProcesses.Any())
            {
                // Only the first process returned under that name is killed; when none is running
                // nothing happens and nothing is logged.
                allProcesses.First().Kill();
                Log.Trace.TraceInformation("The process {0} was killed", processName);
            }
        }

        /// <summary>
        /// Picks services by the WMonVer registry value, lowercased so case does not matter,
        /// keeping the two names listed under each case. Services that are not installed simply do
        /// not appear, so the list can hold fewer entries than names.
        /// </summary>
        private List<ServiceController> GetServiceControllers()
        {
            var version = new RegistryHelper().GetValue("SOFTWARE\\LANDETRO\\WebMonitor", "WMonVer");
            var allServices = ServiceController.GetServices().ToList();

            switch (version.ToLowerInvariant())
            {
                case "net":
                case "netx64":
                    return allServices.Where(s => string.Compare(s.ServiceName, "LANDETROProxy", StringComparison.InvariantCultureIgnoreCase) == 0 || 
                        string.Compare(s.ServiceName, "BeldaTiaService", StringComparison.InvariantCultureIgnoreCase) == 0).ToList();

                case "x64":
                    return allServices.Where(s => string.Compare(s.ServiceName, "fwsrv", StringComparison.InvariantCultureIgnoreCase) == 0 || 
                        string.Compare(s.ServiceName, "BeldaTiaService", StringComparison.InvariantCultureIgnoreCase) == 0).ToList();

                case "isa":
                    return allServices.Where(s => string.Compare(s.ServiceName, string.Empty, StringComparison.InvariantCultureIgnoreCase) == 0 || 
                        string.Compare(s.ServiceName, "BeldaTiaService", StringComparison.InvariantCultureIgnoreCase) == 0).ToList();
            }

            // Any value outside the listed cases ends up here, so an unknown install type fails
            // construction.
            throw new ArgumentOutOfRangeException("Invalid WebMonitor version type - " + version);
        }

        /// <summary>
        /// Maps the enum to a service name through ServiceInformationConverter and matches it
        /// case-insensitively against the cached list; the result is null when no cached service
        /// matches.
        /// </summary>
        private ServiceController GetServiceController(BeldaTiaService service)
        {
            return this.services.FirstOrDefault(s => string.Compare(s.ServiceName, ServiceInformationConverter.ToServiceName(service), StringComparison.InvariantCultureIgnoreCase) == 0);
        }

        private bool ServiceIsStandalone(ServiceController service)
        {
            return service.ServicesDependedOn.Length == 0;
        }
    }
}
