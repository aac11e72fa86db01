/*
 * Every public method creates its own service client, opens it, makes one remote call and closes
 * it. If anything fails, the client is aborted rather than closed, and the exception is rethrown
 * to the caller. TestProxyChaining is the exception: it reports failure as false instead. No
 * client or other state is kept between calls, so methods can be called in any order. Most of the
 * code translates between the local Models types and the service's ProxySettings contract types,
 * including several flags whose meaning is inverted or encoded as an enum on the service side.
 */
namespace LANDETRO.WebMonitor.UI.Services
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using LANDETRO.WebMonitor.UI.Common.Extensions;
    using LANDETRO.WebMonitor.UI.Services.Converters;
    using LANDETRO.WebMonitor.UI.Services.Models;

    /// <summary>
    /// Stateless wrapper, so one instance can be reused or created per call; each method pays for a
    /// new client and connection.
    /// </summary>
    public class ProxySettingsService
    {
        public IEnumerable<string> GetAvailableProxyIps()
        {
            // Created outside the try so the catch block can always reach it, even when Open
            // itself throws.
            var proxyClient = new ProxySettings.ProxySettingsServiceClient();
            try
            {
                proxyClient.Open();
                var availableIps = proxyClient.GetInternalIPs();
                proxyClient.Close();
                return availableIps;
            }
            catch (Exception)
            {                
                // Abort is used instead of Close because Close on a faulted client can throw again
                // and hide the original exception; the bare throw then keeps the original stack
                // trace.
                proxyClient.Abort();
                throw;
            }
        }

        public Models.ProxySettings GetProxySettings()
        {
            var proxyClient = new ProxySettings.ProxySettingsServiceClient();
            try
            {
                proxyClient.Open();
                var proxySettings = proxyClient.GetProxySettings();
                proxyClient.Close();

                // Several fields are decoded here. AuthenticationType maps to true only for Basic,
                // and any other value gives false. UseAlternativeCredentials is negated, so a
                // service value of false shows as "use current credentials" = true. WPADType maps
                // to true only for PublishIP. ChainedProxyData is dereferenced five times, so a
                // null value from the service throws inside the try and aborts the client.
                return new Models.ProxySettings
                           {
                               BasicAuthenticationEnabled =
                                   proxySettings.AuthenticationType == ProxySettings.ProxyAuthenticationType.Basic,
                               ChainedProxyEnabled = proxySettings.ChainedProxyData.Enabled,
                               ExcludedIps = proxySettings.IPsThatWillNotBeAuthenticated,
                               ListenOnAll = proxySettings.ListenToAllInterfaces,
                               Port = proxySettings.Port,
                               ProxyAuthenticationEnabled = proxySettings.AuthenticationEnabled,
                               ProxyPassword = proxySettings.ChainedProxyData.Password,
                               ProxyPort = proxySettings.ChainedProxyData.Port,
                               ProxyServer = proxySettings.ChainedProxyData.Name,
                               ProxyUseCurrentCredentials = !proxySettings.ChainedProxyData.UseAlternativeCredentials,
                               ProxyUsername = proxySettings.ChainedProxyData.Username,
                               PublishIpInWpad = proxySettings.WPADType == ProxySettings.WPADListeningType.PublishIP,
                               Server = proxySettings.Interface,
                               UseWpad = proxySettings.UseWPADService
                           };
            }
            catch (Exception)
            {
                proxyClient.Abort();
                throw;
            }
        }

        public void SetProxySettings(Models.ProxySettings proxySettings)
        {
            var proxyClient = new ProxySettings.ProxySettingsServiceClient();
            try
            {
                // The contract object is built before Open, so a null argument or mapping failure
                // throws before any connection is made. The encodings mirror GetProxySettings:
                // BasicAuthenticationEnabled false selects Integrated, and PublishIpInWpad false
                // selects PublishHostName. A round trip therefore turns any other stored
                // authentication or WPAD type into one of these two values.
                var settings = new ProxySettings.ProxySettingsData
                {
                    AuthenticationEnabled = proxySettings.ProxyAuthenticationEnabled,
                    AuthenticationType =
                        proxySettings.BasicAuthenticationEnabled
                            ? ProxySettings.ProxyAuthenticationType.Basic
                            : ProxySettings.ProxyAuthenticationType.Integrated,
                    ChainedProxyData = new ProxySettings.ChainedProxyData
                    {
                        Enabled = proxySettings.ChainedProxyEnabled,
                        Name = proxySettings.ProxyServer,
                        Password = proxySettings.ProxyPassword,
                        Port = proxySettings.ProxyPort,
                        UseAlternativeCredentials = !proxySettings.ProxyUseCurrentCredentials,
                        Username = proxySettings.ProxyUsername
                    },
                    Interface = proxySettings.Server,
                    IPsThatWillNotBeAuthenticated =
                        proxySettings.ExcludedIps.IsNullOrEmpty()
                            ? new List<string>()
                            : proxySettings.ExcludedIps.ToList(),
                    ListenToAllInterfaces = proxySettings.ListenOnAll,
                    Port = proxySettings.Port,
                    UseWPADService = proxySettings.UseWpad,
                    WPADType =
                        proxySettings.PublishIpInWpad
                            ? ProxySettings.WPADListeningType.PublishIP
                            : ProxySettings.WPADListeningType.PublishHostName
                };
                proxyClient.Open();
                proxyClient.SetProxySettings(settings);
                proxyClient.Close();
            }
            catch (Exception)
            {
                proxyClient.Abort();
                throw;
            }
        }

        public IEnumerable<WPADIPAddress> GetWpadAddresses()
        {
            var proxyClient = new ProxySettings.ProxySettingsServiceClient();
            try
            {
                proxyClient.Open();
                var wpadAddrsses = proxyClient.GetWPADIPAddresses();
                proxyClient.Close();
                // Select is deferred: the mapping and the converter call run only when the caller
                // enumerates the result. That happens after Close and outside this try, so
                // converter errors reach the caller without passing through this catch. Each
                // enumeration repeats the conversion.
                return wpadAddrsses.Select(w => new WPADIPAddress
                                                    {
                                                        Name = w.Name,
                                                        WPADIPAddressType =
                                                            ProxySettingsServiceConverter.ToWPADIPAddressType(
                                                            w.WPADIPAddressType)
                                                    });
            }
            catch (Exception)
            {
                proxyClient.Abort();
                throw;
            }
        }

        /// <summary>
        /// Any failure, including failure to connect or to open the client, returns false. A caller
        /// therefore cannot tell a failed test from an unreachable service.
        /// </summary>
        public bool TestProxyChaining(Models.ProxySettings proxySettings)
        {
            var proxyClient = new ProxySettings.ProxySettingsServiceClient();
            try
            {
                // Only the chained-proxy part of the settings is sent, with the same credential
                // inversion used in SetProxySettings. The rest of proxySettings is ignored.
                var settings = new ProxySettings.ChainedProxyData
                {
                    Enabled = proxySettings.ChainedProxyEnabled,
                    Name = proxySettings.ProxyServer,
                    Password = proxySettings.ProxyPassword,
                    Port = proxySettings.ProxyPort,
                    UseAlternativeCredentials = !proxySettings.ProxyUseCurrentCredentials,
                    Username = proxySettings.ProxyUsername
                };
                proxyClient.Open();
                var testResult = proxyClient.TestProxyChaining(settings);
                proxyClient.Close();
                return testResult;
            }
            catch (Exception)
            {
                proxyClient.Abort();
                return false;
            }            
        }

        public HttpsScanningSettings GetHttpsScanningSettings()
        {
            var proxyClient = new ProxySettings.ProxySettingsServiceClient();
            try
            {
                proxyClient.Open();
                var httpsScanningSettings = proxyClient.GetProxyHttpsSettings();

                // The result is mapped before Close, so a mapping failure still aborts the client.
                // A missing CACertificate, or a null IssuerName or ExpirationDateString, becomes
                // an empty string rather than null. For example, with no certificate,
                // CertificateName is "" and ExpirationDateStr is "".
                var result = new HttpsScanningSettings
                           {
                               AcceptExpired = httpsScanningSettings.ExpiredCertExtendedValidityDays,
                               BlockExpiredCertificates = httpsScanningSettings.BlockExpiredCertificates,
                               BlockNonValidated = httpsScanningSettings.BlockNotYetValidCertificates,
                               DisplayWarning = httpsScanningSettings.DisplayWarning,
                               Enabled = httpsScanningSettings.InspectionEnabled,
                               RevocationCheck = httpsScanningSettings.CheckForCertificateRevocation,
                               CertificateName = httpsScanningSettings.CACertificate == null
                                                     ? string.Empty
                                                     : httpsScanningSettings.CACertificate.IssuerName ?? string.Empty,
                               ExpirationDateStr = httpsScanningSettings.CACertificate == null
                                                       ? string.Empty
                                                       : httpsScanningSettings.CACertificate.ExpirationDateString ??
                                                         string.Empty
                           };
                proxyClient.Close();
                return result;
            }
            catch (Exception)
            {
                proxyClient.Abort();
                throw;
            }
        }

        /// <summary>
        /// Returns the service's own success flag. Transport or mapping errors still throw rather
        /// than returning false.
        /// </summary>
        public bool SetHttpsScanningSettings(HttpsScanningSettings settings, CACertificateInformation certificate)
        {
            var proxyClient = new ProxySettings.ProxySettingsServiceClient();
            try
            {
                proxyClient.Open();
                
                // Built after Open, so a null settings or certificate argument throws with the
                // client open, and it is aborted in the catch. Only RawCACertificate is sent from
                // the certificate. The issuer, dates and expiration string are left for the
                // service to derive or ignore.
                var proxyHttpsSettings = new ProxySettings.ProxyHttpsSettingsData
                                             {
                                                 BlockExpiredCertificates = settings.BlockExpiredCertificates,
                                                 BlockNotYetValidCertificates = settings.BlockNonValidated,
                                                 CheckForCertificateRevocation = settings.RevocationCheck,
                                                 DisplayWarning = settings.DisplayWarning,
                                                 ExpiredCertExtendedValidityDays = settings.AcceptExpired,
                                                 InspectionEnabled = settings.Enabled,
                                                 CACertificate = new ProxySettings.CACertificateInformation()
                                                                     {
                                                                         RawCACertificate =
                                                                             certificate.RawCACertificate
                                                                     }
                                             };
                var result = proxyClient.SetProxyHttpsSettings(proxyHttpsSettings);
                
                proxyClient.Close();
                return result;
            }
            catch (Exception)
            {
                proxyClient.Abort();
                throw;
            }
        }

        /// <summary>
        /// The path is passed unchanged to the service and is not checked locally.
        /// </summary>
        public CACertificateInformation ImportCACertificate(string certificatePath)
        {
            var proxyClient = new ProxySettings.ProxySettingsServiceClient();
            try
            {
                proxyClient.Open();
                var result = proxyClient.ImportCACertificate(certificatePath);
                proxyClient.Close();
                // Mapping happens after Close, so a null result from the service throws here. The
                // catch then aborts an already closed client and rethrows.
                var caCertifacteInfo = new CACertificateInformation
                                           {
                                               EffectiveDate = result.EffectiveDate,
                                               ExpirationDateString = result.ExpirationDateString,
                                               IssuerName = result.IssuerName,
                                               RawCACertificate = result.RawCACertificate
                                           };
                return caCertifacteInfo;
            }
            catch (Exception)
            {
                proxyClient.Abort();
                throw;
            }
        }

        /// <summary>
        /// Same flow as ImportCACertificate, with the password passed through unchanged for a
        /// protected certificate file.
        /// </summary>
        public CACertificateInformation ImportProtectedCACertificate(string certificatePath, string certificatePassword)
        {
            var proxyClient = new ProxySettings.ProxySettingsServiceClient();
            try
            {
                proxyClient.Open();
                var result = proxyClient.ImportProtectedCACertificate(certificatePath, certificatePassword);
                proxyClient.Close();
                var caCertifacteInfo = new CACertificateInformation
                                           {
                                               EffectiveDate = result.EffectiveDate,
                                               ExpirationDateString = result.ExpirationDateString,
                                               IssuerName = result.IssuerName,
                                               RawCACertificate = result.RawCACertificate
                                           };
                return caCertifacteInfo;
            }
            catch (Exception)
            {
                proxyClient.Abort();
                throw;
            }
        }

        /// <summary>
        /// Both dates are passed unchanged. Unlike the two import methods, the result is mapped
        /// before Close, so a mapping failure aborts a still-open client.
        /// </summary>
        public CACertificateInformation CreateCACertificate(string distinguishedName, DateTime effectiveDate, DateTime expirationDate)
        {
            var proxyClient = new ProxySettings.ProxySettingsServiceClient();
            try
            {
                proxyClient.Open();
                var result = proxyClient.CreateCACertificate(distinguishedName, effectiveDate, expirationDate);
                var caCertifacteInfo = new CACertificateInformation
                {
                    EffectiveDate = result.EffectiveDate,
                    ExpirationDateString = result.ExpirationDateString,
                    IssuerName = result.IssuerName,
                    RawCACertificate = result.RawCACertificate
                };
                proxyClient.Close();
                return caCertifacteInfo;
            }
            catch (Exception)
            {
                proxyClient.Abort();
                throw;
            }
        }

        /// <summary>
        /// Returns the raw bytes produced by the service in the requested format.
        /// </summary>
        public byte[] ExportCACertificate(SslCertificateType type)
        {
            var proxyClient = new ProxySettings.ProxySettingsServiceClient();
            try
            {
                proxyClient.Open();
                // The type is converted after Open. An unsupported value throws
                // ArgumentOutOfRangeException inside the try, which aborts the client and rethrows
                // that exception.
                var result = proxyClient.ExportCACertificate(ConvertSslCertificateType(type));
                proxyClient.Close();
                return result;
            }
            catch (Exception)
            {
                proxyClient.Abort();
                throw;
            }
        }

        /// <summary>
        /// Sends rawCACertificate to the service and returns its conversion to the requested type.
        /// The same unsupported-type behaviour applies as in ExportCACertificate.
        /// </summary>
        public byte[] ExportCustomCACertificate(SslCertificateType type, byte[] rawCACertificate)
        {
            var proxyClient = new ProxySettings.ProxySettingsServiceClient();
            try
            {
                proxyClient.Open();
                var result = proxyClient.ExportCustomCACertificate(ConvertSslCertificateType(type), rawCACertificate);
                proxyClient.Close();
                return result;
            }
            catch (Exception)
            {
                proxyClient.Abort();
                throw;
            }
        }
        
        public ProxyCacheSettingsData GetProxyCacheSettings()
        {
            var proxyClient = new ProxySettings.ProxySettingsServiceClient();
            try
            {
                proxyClient.Open();
                var cacheSettings = proxyClient.GetProxyCacheSettings();
                proxyClient.Close();
                // Copies the three fields unchanged from the contract type to the local
                // ProxyCacheSettingsData. MaxSizeKb is not converted or range-checked.
                return new ProxyCacheSettingsData
                {
                    Enabled = cacheSettings.Enabled,
                    MaxSizeKb = cacheSettings.MaxSizeKb,
                    Path = cacheSettings.Path
                };
            }
            catch (Exception)
            {
                proxyClient.Abort();
                throw;
            }
        }

        public void SetProxyCacheSettings(ProxyCacheSettingsData proxySettings)
        {
            var proxyClient = new ProxySettings.ProxySettingsServiceClient();
            try
            {
                proxyClient.Open();
                // Unlike SetProxySettings, the contract object is built after Open. A null
                // argument therefore throws with the client open, and it is aborted.
                proxyClient.SetProxyCacheSettings(new ProxySettings.ProxyCacheSettingsData
                {
                    Enabled = proxySettings.Enabled,
                    MaxSizeKb = proxySettings.MaxSizeKb,
                    Path = proxySettings.Path
                });
                proxyClient.Close();
            }
            catch (Exception)
            {
                proxyClient.Abort();
                throw;
            }
        }

        /// <summary>
        /// Maps the local enum to the service enum by matching member names. Only Cert and Pfx are
        /// recognised; any other value, including an undefined integer cast to SslCertificateType,
        /// throws ArgumentOutOfRangeException. A new member added to the local enum needs a case
        /// here before it can be exported.
        /// </summary>
        private ProxySettings.SslCertificateType ConvertSslCertificateType(SslCertificateType type)
        {
            switch (type)
            {
                case SslCertificateType.Cert:
                    return ProxySettings.SslCertificateType.Cert;
                case SslCertificateType.Pfx:
                    return ProxySettings.SslCertificateType.Pfx;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
