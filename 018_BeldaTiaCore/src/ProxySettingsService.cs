/*
 * Exposes proxy, HTTPS, cache, chained-proxy, port, WPAD, internal-IP and CA certificate
 * operations as IProxySettingsService by forwarding each call to the imported IProxySettings. The
 * constructor fills the imports through CatalogManager, and every method depends on that having
 * succeeded. Each method has the same shape: it opens an ActivityTracerScope labelled with the
 * operation, calls the matching IProxySettings member, and on an exception logs a warning carrying
 * the exception and rethrows it unchanged. Saving HTTPS settings is the one operation that also
 * asks the filter, through IFilterComm, to reload its general configuration.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;


namespace BeldaTia.Core
{
    [ErrorBehavior(typeof(ErrorHandler))]
    public class ProxySettingsService : IProxySettingsService
    {
        /// <summary>
        /// Used only by SetProxyHttpsSettings, to ask for a configuration reload after the save.
        /// </summary>
        [Import]
        public IFilterComm FilterComm { get; set; }

        /// <summary>
        /// Every operation is delegated to this import. Like any auto-property, it holds null until
        /// ComposeParts in the constructor sets it.
        /// </summary>
        [Import]
        public IProxySettings ProxySettings { get; set; }

        public ProxySettingsService()
        {
            try
            {
                // Sets the [Import] properties of this instance. If composition fails, the
                // exception is logged and rethrown, so the constructor fails and no instance with
                // unset imports is handed out.
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize ProxySettingsService {0}", e);
                throw;
            }
        }

        #region IProxySettingsService Members

        public ProxySettingsData GetProxySettings()
        {
            // The scope is disposed when the using block ends, whether the method returns or the
            // rethrown exception leaves the block, so the labelled activity is closed on both
            // paths.
            using (new ActivityTracerScope(Log.Trace, "Read proxy settings"))
            {
                try
                {
                    return ProxySettings.GetProxySettings();
                }
                catch (Exception e)
                {
                    // The exception is passed as the format argument, so its full text, including
                    // the stack trace, goes into the warning.
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read proxy settings {0}", e);
                    // A bare throw keeps the original stack trace, so callers see where inside
                    // IProxySettings the failure arose rather than this line.
                    throw;
                }
            }
        }

        public bool SetProxySettings(ProxySettingsData config)
        {
            using (new ActivityTracerScope(Log.Trace, "Save proxy settings"))
            {
                try
                {
                    // The boolean from IProxySettings is returned as is. No reload is requested
                    // here, unlike SetProxyHttpsSettings.
                    bool isSuccess = ProxySettings.SetProxySettings(config);
                    return isSuccess;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save proxy settings {0}", e);
                    throw;
                }
            }
        }

        public ProxyCacheSettingsData GetProxyCacheSettings()
        {
            using (new ActivityTracerScope(Log.Trace, "Read proxy cache settings"))
            {
                try
                {
                    return ProxySettings.GetProxyCacheSettings();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read proxy cache settings {0}", e);
                    throw;
                }
            }
        }

        public bool SetProxyCacheSettings(ProxyCacheSettingsData config)
        {
            using (new ActivityTracerScope(Log.Trace, "Save proxy cache settings"))
            {
                try
                {
                    // Like SetProxySettings, this saves without asking the filter to reload.
                    bool isSuccess = ProxySettings.SetProxyCacheSettings(config);
                    return isSuccess;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save proxy cache settings {0}", e);
                    throw;
                }
            }
        }

        public ProxyHttpsSettingsData GetProxyHttpsSettings()
        {
            using (new ActivityTracerScope(Log.Trace, "Read proxy HTTPS settings"))
            {
                try
                {
                    return ProxySettings.GetProxyHttpsSettings();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read proxy HTTPS settings {0}", e);
                    throw;
                }
            }
        }

        public bool SetProxyHttpsSettings(ProxyHttpsSettingsData config)
        {
            using (new ActivityTracerScope(Log.Trace, "Saving proxy HTTPS settings"))
            {
                try
                {
                    // The save comes first and the reload second, so the filter reads the new
                    // HTTPS settings. The reload runs whatever isSuccess is. If the reload throws,
                    // the save has already happened, but the caller gets the exception instead of
                    // isSuccess.
                    bool isSuccess = ProxySettings.SetProxyHttpsSettings(config);
                    FilterComm.ReloadGeneralConfiguration();
                    return isSuccess;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save proxy HTTPS settings {0}", e);
                    throw;
                }
            }
        }

        public bool TestProxyChaining(ChainedProxyData proxyData)
        {
            // proxyData.Name is read while the label is built, before the try. A null proxyData
            // therefore throws here, and this catch does not log it.
            using (new ActivityTracerScope(Log.Trace, String.Format("Testing chained proxy {0}", proxyData.Name)))
            {
                try
                {
                    return ProxySettings.TestProxyChaining(proxyData);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to test chained proxy {0}", e);
                    throw;
                }
            }
        }

        public bool CheckPort80()
        {
            using (new ActivityTracerScope(Log.Trace, "Verify if port 80 is free"))
            {
                try
                {
                    return ProxySettings.CheckPort80();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to verify port 80 {0}", e);
                    throw;
                }
            }
        }

        public IEnumerable<WPADIPAddress> GetWPADIPAddresses()
        {
            using (new ActivityTracerScope(Log.Trace, "Find active WPADs"))
            {
                try
                {
                    // The sequence is returned as it is. If it is produced lazily, errors raised
                    // while the caller enumerates it occur outside this try and this scope.
                    return ProxySettings.GetWPADIPAddresses();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to find WPADs servers {0}", e);
                    throw;
                }
            }
        }

        public IEnumerable<string> GetInternalIPs()
        {
            using (new ActivityTracerScope(Log.Trace, "Read internal IPs"))
            {
                try
                {
                    return ProxySettings.GetInternalIPs();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read internal IPs {0}", e);
                    throw;
                }
            }
        }

        public CACertificateInformation ImportCACertificate(string certificatePath)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Import CA certificate from path {0}", certificatePath)))
            {
                try
                {
                    return ProxySettings.ImportCACertificate(certificatePath);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to import CA certificate {0}", e);
                    throw;
                }
            }
        }

        public CACertificateInformation ImportProtectedCACertificate(string certificatePath, string certificatePassword)
        {
            // Only the path goes into the scope label. The password is passed straight on to
            // IProxySettings and is not written to the trace.
            using (new ActivityTracerScope(Log.Trace, String.Format("Import protected CA certificate from path {0}", certificatePath)))
            {
                try
                {
                    return ProxySettings.ImportProtectedCACertificate(certificatePath, certificatePassword);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to import CA certificate {0}", e);
                    throw;
                }
            }
        }

        public CACertificateInformation CreateCACertificate(string distinguishedName, DateTime effectiveDate, DateTime expirationDate)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Create CA certificate with name {0}", distinguishedName)))
            {
                try
                {
                    // This method does not compare effectiveDate with expirationDate. Both values
                    // and the name are passed on as given.
                    return ProxySettings.CreateCACertificate(distinguishedName, effectiveDate, expirationDate);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to create CA certificate {0}", e);
                    throw;
                }
            }
        }

        public byte[] ExportCACertificate(SslCertificateType type)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Exporting CA certificate of type {0}", type)))
            {
                try
                {
                    // type is used only in the label and as the argument. The byte array from
                    // IProxySettings is returned unchanged.
                    return ProxySettings.ExportCACertificate(type);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to export CA certificate {0}", e);
                    throw;
                }
            }
        }

        public byte[] ExportCustomCACertificate(SslCertificateType type, byte[] rawCACertificate)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Exporting custom CA certificate of type {0}", type)))
            {
                try
                {
                    // rawCACertificate is passed on without any inspection here. Only type appears
                    // in the label.
                    return ProxySettings.ExportCustomCACertificate(type, rawCACertificate);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to export custom CA certificate {0}", e);
                    throw;
                }
            }
        }
        #endregion
    }
}
