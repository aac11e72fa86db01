/*
 * Hosts the UI's WCF services. The constructor builds one ServiceHost per service implementation,
 * Open starts them in list order, Close stops them in the same order and Dispose releases them.
 * The hosts are created from a type alone, with no base addresses, so their endpoints come from
 * configuration. Open and Close catch three exception types per host and only log them, so one
 * failing service does not stop the others. Any other exception ends the loop early.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Description;

using Microsoft.Win32;

using BeldaTia.Common;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// Contains the service implementations and exposes them using WCF ServiceHost objects
    /// </summary>
    class UIServicesHost : IDisposable
    {
        /// <summary>
        /// A list of the web services factories that will be initialized to run all the available UI web sevice services
        /// </summary>
        private List<ServiceHost> serviceHosts;        

        /// <summary>
        /// Constructor
        /// </summary>
        public UIServicesHost()
        {
            // List order is the order of opening and closing. Each host gets a service type, not
            // an instance, so WCF creates the service objects itself through their parameterless
            // constructors. Those constructors are where the services shown here compose their MEF
            // imports, and a composition failure surfaces when a service object is created.
            this.serviceHosts = new List<ServiceHost>();            
            this.serviceHosts.Add(new ServiceHost(typeof(PolicySettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(DataLayerService)));
            this.serviceHosts.Add(new ServiceHost(typeof(NetworkService)));
            this.serviceHosts.Add(new ServiceHost(typeof(CategoryService)));            
            this.serviceHosts.Add(new ServiceHost(typeof(ConnectionService)));
            this.serviceHosts.Add(new ServiceHost(typeof(EngineStatusService)));
            this.serviceHosts.Add(new ServiceHost(typeof(LicensingService)));
            this.serviceHosts.Add(new ServiceHost(typeof(GeneralSettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(AutoUpdateSettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(ProxySettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(ReporterService)));
            this.serviceHosts.Add(new ServiceHost(typeof(ReportSettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(AlertingSettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(QuarantineService)));
            this.serviceHosts.Add(new ServiceHost(typeof(WebBrowsingService)));
            this.serviceHosts.Add(new ServiceHost(typeof(DataImporterService)));
            this.serviceHosts.Add(new ServiceHost(typeof(StartUpTaskAlertSettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(AuthorizationService)));
            this.serviceHosts.Add(new ServiceHost(typeof(AuthorizationSettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(ProductStatusService)));
            this.serviceHosts.Add(new ServiceHost(typeof(CallHomeService)));
            this.serviceHosts.Add(new ServiceHost(typeof(SettingsImporterService)));
            this.serviceHosts.Add(new ServiceHost(typeof(LoggingSettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(WebQuotaService)));
            this.serviceHosts.Add(new ServiceHost(typeof(AgentsInfoService)));
            this.serviceHosts.Add(new ServiceHost(typeof(ApplicationsSettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(AutoUpdateService)));
            this.serviceHosts.Add(new ServiceHost(typeof(BeldaTiaServicesControllerService)));
            this.serviceHosts.Add(new ServiceHost(typeof(BeldaTiaShieldControllerService)));
            this.serviceHosts.Add(new ServiceHost(typeof(DownloadCacheMaintainerService)));
            this.serviceHosts.Add(new ServiceHost(typeof(EmailNotificationService)));
            this.serviceHosts.Add(new ServiceHost(typeof(FileTypeSettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(FilterRulesSettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(GatewaySettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(JustInTimeService)));
            this.serviceHosts.Add(new ServiceHost(typeof(NotificationCenterService)));
            this.serviceHosts.Add(new ServiceHost(typeof(RelaySettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(RemoteRulesSettingsService)));
            this.serviceHosts.Add(new ServiceHost(typeof(SecurityEnginesControllerService)));
            this.serviceHosts.Add(new ServiceHost(typeof(WebInsightsService)));

            // Mono does not take service behaviors from the service's attributes, so each
            // service's ErrorBehavior is added to its host here unless it is already there.
            foreach (ServiceHost sh in this.serviceHosts)
            {
                // The behaviors collection is keyed by type, so adding a second
                // ErrorBehaviorAttribute would throw. The check skips hosts whose description
                // already holds one.
                if (sh.Description.Behaviors.Find<ErrorBehaviorAttribute>() == null)
                {
                    // With inherit set to true, an ErrorBehavior declared on a base class of the
                    // service is also picked up. A service type with no such attribute gets
                    // nothing added.
                    foreach (ErrorBehaviorAttribute errorBehavior in sh.Description.ServiceType.GetCustomAttributes(typeof(ErrorBehaviorAttribute), true))
                    {
                        sh.Description.Behaviors.Add(errorBehavior);
                    }
                }
            }
        }

        /// <summary>
        /// Open all hosts 
        /// </summary>
        public void Open()
        {
            // Each host is opened on its own. A host that fails with one of the caught types stays
            // unopened while the rest carry on, and the failure shows only in the log.
            foreach (ServiceHost sh in this.serviceHosts)
            {
                try
                {
                    Log.Trace.TraceInformation("Starting service {0}...", sh.Description.Name);                    
                    // Opening a host that is already open throws InvalidOperationException, which
                    // the first catch logs. Calling Open twice therefore logs errors instead of
                    // failing.
                    sh.Open();
                    Log.Trace.TraceInformation("Service started.");
                }
                catch (InvalidOperationException invalidOpException)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Invalid operation while opening service: {0}", invalidOpException);
                }
                catch (CommunicationObjectFaultedException commFaultedException)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Communication exception while opening service: {0}", commFaultedException);
                }
                catch (TimeoutException timeoutException)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Timeout while opening service: {0}", timeoutException);
                }
            }
        }

        /// <summary>
        /// Close all hosts
        /// </summary>
        public void Close()
        {
            // A faulted host throws CommunicationObjectFaultedException on Close, which is caught
            // and logged so the remaining hosts still close.
            foreach (ServiceHost sh in this.serviceHosts)
            {
                try
                {
                    Log.Trace.TraceInformation("Stopping service {0}...", sh.Description.Name);                    
                    // Close waits for in-flight calls up to the host's close timeout; a
                    // TimeoutException from that wait is caught below.
                    sh.Close();                    
                    Log.Trace.TraceInformation("Service stopped.");
                }
                catch (InvalidOperationException invalidOpException)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Invalid operation while closing service: {0}", invalidOpException);
                }
                catch (CommunicationObjectFaultedException commFaultedException)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Communication exception while closing service: {0}", commFaultedException);
                }
                catch (TimeoutException timeoutException)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Timeout while closing service: {0}", timeoutException);
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose all hosts
        /// </summary>
        public void Dispose()
        {
            // ServiceHost implements Dispose explicitly through IDisposable, hence the cast.
            foreach (ServiceHost sh in this.serviceHosts)
            {
                ((IDisposable)sh).Dispose();
            }
        }

        #endregion
    }
}
