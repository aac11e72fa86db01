using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Proxy, cache and HTTPS settings kept in ProxyConfig.xml through ProxyConfiguration, which
    /// this part maps to and from the service data contracts. Named ProxySettingsManager because
    /// ProxySettings in this namespace would hide BeldaTia.Common.Data.ProxySettings, which
    /// UpdatesProxySettingsProvider returns.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IProxySettings))]
    public class ProxySettingsManager : IProxySettings
    {
        /// <summary>
        /// Connect, send and receive timeout of the chained proxy test, in milliseconds.
        /// </summary>
        private const int ProxyChainingTestTimeout = 10000;

        private const int HttpPort = 80;

        /// <summary>
        /// Each call loads the file and each change saves it whole, so the lock keeps a read from
        /// seeing a half-written file and two changes from losing one another.
        /// </summary>
        private readonly object proxySettingsSyncObject = new object();

        #region Proxy Settings

        public ProxySettingsData GetProxySettings()
        {
            ProxyConfiguration settings = this.LoadProxyConfiguration();
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting proxy settings: interface {0}, port {1}, authentication {2}, chained proxy {3}:{4}",
                settings.ProxyInterface, settings.PortNumber, settings.AuthenticationType, settings.ChainedProxyName, settings.ChainedProxyPort);

            // Authentication is stored as one string: "None" when it is off, else the scheme name.
            bool authenticationEnabled = !string.IsNullOrWhiteSpace(settings.AuthenticationType) &&
                                         string.Compare(settings.AuthenticationType, Constants.ProxyAuthenticationTypeNone, true) != 0;

            // A chained proxy is stored only while it is enabled, and its credentials only while
            // alternative credentials are used, so both flags are read from what is stored.
            bool chainedProxyEnabled = !string.IsNullOrWhiteSpace(settings.ChainedProxyName) && settings.ChainedProxyPort > 0;

            return new ProxySettingsData
            {
                Interface = settings.ProxyInterface,
                Port = settings.PortNumber,
                // The proxy listens on every interface when its listening (external) address is
                // the all-interfaces address.
                ListenToAllInterfaces = string.IsNullOrWhiteSpace(settings.ExternalInterface) || settings.ExternalInterface == Constants.DefaultIp,
                UseWPADService = settings.UseWPADService,
                WPADType = settings.UseProxyAsIP ? WPADListeningType.PublishIP : WPADListeningType.PublishHostName,
                AuthenticationEnabled = authenticationEnabled,
                AuthenticationType = string.Compare(settings.AuthenticationType, Constants.ProxyAuthenticationTypeIntegrated, true) == 0
                                         ? ProxyAuthenticationType.Integrated
                                         : ProxyAuthenticationType.Basic,
                IPsThatWillNotBeAuthenticated = settings.IPsThatWillNotBeAuthenticated ?? new List<string>(),
                ChainedProxyData = new ChainedProxyData
                {
                    Enabled = chainedProxyEnabled,
                    Name = settings.ChainedProxyName,
                    Port = settings.ChainedProxyPort,
                    UseAlternativeCredentials = chainedProxyEnabled && !string.IsNullOrWhiteSpace(settings.ChainedProxyUserName),
                    Username = settings.ChainedProxyUserName,
                    // The stored password never goes out; the placeholder comes back when it is
                    // left unchanged. GetChainedProxyPassword gives the stored one.
                    Password = Constants.DummyPassword
                }
            };
        }

        public bool SetProxySettings(ProxySettingsData config)
        {
            if (config == null)
            {
                return false;
            }

            lock (this.proxySettingsSyncObject)
            {
                ProxyConfiguration settings = ProxyConfiguration.GetProxyConfiguration();
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting proxy settings: interface {0}, port {1}, listen to all {2}, authentication {3} {4}",
                    config.Interface, config.Port, config.ListenToAllInterfaces, config.AuthenticationEnabled, config.AuthenticationType);

                settings.ProxyInterface = config.Interface;
                settings.PortNumber = config.Port;
                settings.ExternalInterface = config.ListenToAllInterfaces ? Constants.DefaultIp : config.Interface;
                settings.UseWPADService = config.UseWPADService;
                settings.UseProxyAsIP = config.WPADType == WPADListeningType.PublishIP;

                if (!config.AuthenticationEnabled)
                {
                    settings.AuthenticationType = Constants.ProxyAuthenticationTypeNone;
                }
                else if (config.AuthenticationType == ProxyAuthenticationType.Integrated)
                {
                    settings.AuthenticationType = Constants.ProxyAuthenticationTypeIntegrated;
                }
                else
                {
                    settings.AuthenticationType = Constants.ProxyAuthenticationTypeBasic;
                }

                settings.IPsThatWillNotBeAuthenticated = config.IPsThatWillNotBeAuthenticated == null
                                                             ? new List<string>()
                                                             : config.IPsThatWillNotBeAuthenticated.ToList();

                ChainedProxyData chainedProxy = config.ChainedProxyData;
                if (chainedProxy != null && chainedProxy.Enabled)
                {
                    settings.ChainedProxyName = chainedProxy.Name;
                    settings.ChainedProxyPort = chainedProxy.Port;
                    if (chainedProxy.UseAlternativeCredentials)
                    {
                        settings.ChainedProxyUserName = chainedProxy.Username;
                        // The placeholder, in any casing, keeps the stored password; anything
                        // else is a new password and is stored encrypted.
                        if (string.Compare(chainedProxy.Password, Constants.DummyPassword, true) != 0)
                        {
                            settings.ChainedProxyEncryptedPassword = EncryptionHelper.EncryptionModuleEncrypt(chainedProxy.Password);
                        }
                    }
                    else
                    {
                        settings.ChainedProxyUserName = null;
                        settings.ChainedProxyEncryptedPassword = null;
                    }
                }
                else
                {
                    settings.ChainedProxyName = null;
                    settings.ChainedProxyPort = 0;
                    settings.ChainedProxyUserName = null;
                    settings.ChainedProxyEncryptedPassword = null;
                }

                return ProxyConfiguration.SetProxyConfiguration(settings);
            }
        }

        /// <summary>
        /// Returns the password as stored, still encrypted by the encryption module; the caller
        /// decrypts it.
        /// </summary>
        public string GetChainedProxyPassword()
        {
            ProxyConfiguration settings = this.LoadProxyConfiguration();
            return settings.ChainedProxyEncryptedPassword ?? string.Empty;
        }

        /// <summary>
        /// Only what the redirection uses is stored; the transparent proxy's own authentication
        /// options keep their defaults, as nothing sets or reads them.
        /// </summary>
        public TransparentProxySettingsData GetTransparentProxySettings()
        {
            ProxyConfiguration settings = this.LoadProxyConfiguration();
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting transparent proxy settings: enabled {0}, port {1}",
                settings.TransparentProxyEnabled, settings.TransparentProxyPort);

            return new TransparentProxySettingsData
            {
                Enabled = settings.TransparentProxyEnabled,
                TransparentProxyPort = settings.TransparentProxyPort,
                TransparentProxyExceptedClientIPs = settings.TransparentProxyExceptedClientIPs ?? new List<string>()
            };
        }

        /// <summary>
        /// The shield driver redirects connections through the connect-redirect layer of the
        /// Windows Filtering Platform, which came with Windows 7 and Server 2008 R2 (6.1). Under
        /// Mono the shield is the stand-in library, which runs on any version.
        /// </summary>
        public bool IsOperatingSystemSupportedByShield()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform != PlatformID.Win32NT || os.Version >= new Version(6, 1);
        }

        #endregion

        #region Cache Settings Data

        public ProxyCacheSettingsData GetProxyCacheSettings()
        {
            ProxyConfiguration settings = this.LoadProxyConfiguration();
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting proxy cache settings: enabled {0}, max size {1} KB, path {2}",
                settings.IsCacheActive, settings.MaxCacheSizeKb, settings.ProxyCachePath);

            return new ProxyCacheSettingsData
            {
                Enabled = settings.IsCacheActive,
                MaxSizeKb = settings.MaxCacheSizeKb,
                Path = settings.ProxyCachePath
            };
        }

        public bool SetProxyCacheSettings(ProxyCacheSettingsData config)
        {
            if (config == null)
            {
                return false;
            }

            lock (this.proxySettingsSyncObject)
            {
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting proxy cache settings: enabled {0}, max size {1} KB, path {2}",
                    config.Enabled, config.MaxSizeKb, config.Path);
                ProxyConfiguration settings = ProxyConfiguration.GetProxyConfiguration();
                settings.IsCacheActive = config.Enabled;
                settings.MaxCacheSizeKb = config.MaxSizeKb;
                settings.ProxyCachePath = config.Path;
                return ProxyConfiguration.SetProxyConfiguration(settings);
            }
        }

        public ProxyHttpsSettingsData GetProxyHttpsSettings()
        {
            ProxyConfiguration settings = this.LoadProxyConfiguration();
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting proxy HTTPS settings: inspection enabled {0}, CA certificate set {1}",
                settings.EnableHTTPSInspection, settings.RawCACertificate != null);

            return new ProxyHttpsSettingsData
            {
                InspectionEnabled = settings.EnableHTTPSInspection,
                BlockExpiredCertificates = settings.BlockExpiredCertificates,
                ExpiredCertExtendedValidityDays = settings.ExpiredCertExtendedValidityDays,
                BlockNotYetValidCertificates = settings.BlockNotYetValidCertificates,
                CheckForCertificateRevocation = settings.CheckForCertificateRevocation,
                DisplayWarning = settings.DisplayWarning,
                DomainsExcepted = settings.DomainsExceptedFromHTTPSInspection,
                UsersExcepted = settings.UsersExceptedFromHTTPSInspection,
                IPsExcepted = settings.UserIPsExceptedFromHTTPSInspection,
                // No CA certificate set yet gives null, which the console shows as empty.
                CACertificate = settings.RawCACertificate == null
                                    ? null
                                    : GetCACertificateInformation(settings.RawCACertificate),
                SslProtocolForRemoteServers = settings.SslProtocolForRemoteServers
            };
        }

        /// <summary>
        /// The console sends neither the exception lists, the protocols nor certificate details:
        /// what is left out keeps what is stored, and of the CA certificate only its raw bytes are
        /// stored.
        /// </summary>
        public bool SetProxyHttpsSettings(ProxyHttpsSettingsData config)
        {
            if (config == null)
            {
                return false;
            }

            lock (this.proxySettingsSyncObject)
            {
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting proxy HTTPS settings: inspection enabled {0}, display warning {1}",
                    config.InspectionEnabled, config.DisplayWarning);
                ProxyConfiguration settings = ProxyConfiguration.GetProxyConfiguration();
                settings.EnableHTTPSInspection = config.InspectionEnabled;
                settings.BlockExpiredCertificates = config.BlockExpiredCertificates;
                settings.ExpiredCertExtendedValidityDays = config.ExpiredCertExtendedValidityDays;
                settings.BlockNotYetValidCertificates = config.BlockNotYetValidCertificates;
                settings.CheckForCertificateRevocation = config.CheckForCertificateRevocation;
                settings.DisplayWarning = config.DisplayWarning;

                // None is what arrives when the protocol is not sent at all, so it keeps the
                // stored protocols too.
                if (config.SslProtocolForRemoteServers != SslProtocols.None)
                {
                    settings.SslProtocolForRemoteServers = config.SslProtocolForRemoteServers;
                }
                if (config.DomainsExcepted != null)
                {
                    settings.DomainsExceptedFromHTTPSInspection = config.DomainsExcepted.ToList();
                }
                if (config.UsersExcepted != null)
                {
                    settings.UsersExceptedFromHTTPSInspection = config.UsersExcepted.ToList();
                }
                if (config.IPsExcepted != null)
                {
                    settings.UserIPsExceptedFromHTTPSInspection = config.IPsExcepted.ToList();
                }
                if (config.CACertificate != null)
                {
                    settings.RawCACertificate = config.CACertificate.RawCACertificate;
                }

                return ProxyConfiguration.SetProxyConfiguration(settings);
            }
        }

        /// <summary>
        /// Connects to the chained proxy, sends it a plain HTTP request for Google and expects an
        /// HTTP answer. Any answer counts, an authentication demand too: the test shows that an
        /// HTTP proxy listens there, not that the credentials are right. Failing to connect or to
        /// get an answer gives false.
        /// </summary>
        public bool TestProxyChaining(ChainedProxyData proxyData)
        {
            if (proxyData == null || string.IsNullOrWhiteSpace(proxyData.Name) ||
                proxyData.Port <= IPEndPoint.MinPort || proxyData.Port > IPEndPoint.MaxPort)
            {
                return false;
            }

            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.SendTimeout = ProxyChainingTestTimeout;
                    client.ReceiveTimeout = ProxyChainingTestTimeout;
                    if (!client.ConnectAsync(proxyData.Name, proxyData.Port).Wait(ProxyChainingTestTimeout))
                    {
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Chained proxy {0}:{1} did not accept a connection in time", proxyData.Name, proxyData.Port);
                        return false;
                    }

                    NetworkStream stream = client.GetStream();
                    byte[] request = Encoding.ASCII.GetBytes(Constants.HttpRequestToGoogle);
                    stream.Write(request, 0, request.Length);

                    // Only the start of the status line is needed, e.g. "HTTP/1.1 200 OK".
                    byte[] response = new byte[Constants.HttpResponseString.Length];
                    int received = 0;
                    int count;
                    while (received < response.Length && (count = stream.Read(response, received, response.Length - received)) > 0)
                    {
                        received += count;
                    }

                    bool isProxy = string.Compare(Encoding.ASCII.GetString(response, 0, received), Constants.HttpResponseString, true) == 0;
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Chained proxy {0}:{1} test result: {2}", proxyData.Name, proxyData.Port, isProxy);
                    return isProxy;
                }
            }
            catch (Exception e)
            {
                // Name resolution, connection and read failures all mean the proxy can't be used.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Chained proxy {0}:{1} test failed: {2}", proxyData.Name, proxyData.Port, e);
                return false;
            }
        }

        /// <summary>
        /// True when nothing on this machine listens on TCP port 80, so the WPAD service can use
        /// it.
        /// </summary>
        public bool CheckPort80()
        {
            IPEndPoint[] listeners = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
            bool isFree = !listeners.Any(endPoint => endPoint.Port == HttpPort);
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Port 80 is free: {0}", isFree);
            return isFree;
        }

        /// <summary>
        /// The DNS and DHCP servers of the active network interfaces: the servers where WPAD is
        /// published for the clients. Each address is listed once per type.
        /// </summary>
        public IEnumerable<WPADIPAddress> GetWPADIPAddresses()
        {
            List<WPADIPAddress> addresses = new List<WPADIPAddress>();
            foreach (NetworkInterface adapter in GetActiveAdapters())
            {
                IPInterfaceProperties properties = adapter.GetIPProperties();
                AddWPADIPAddresses(addresses, properties.DnsAddresses, WPADIPAddressType.DNS);
                AddWPADIPAddresses(addresses, properties.DhcpServerAddresses, WPADIPAddressType.DHCP);
            }

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Found {0} WPAD server addresses", addresses.Count);
            return addresses;
        }

        /// <summary>
        /// The IPv4 addresses of the active network interfaces, loopback left out: the addresses
        /// the proxy can be set to listen on.
        /// </summary>
        public IEnumerable<string> GetInternalIPs()
        {
            List<string> internalIps = GetActiveAdapters()
                .SelectMany(adapter => adapter.GetIPProperties().UnicastAddresses)
                .Where(address => address.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(address => address.Address.ToString())
                .Distinct()
                .ToList();

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Internal IPs: {0}", string.Join(", ", internalIps));
            return internalIps;
        }

        #region JIRA: ADE-135

        /// <summary>
        /// Reads a certificate file that needs no password. Nothing is stored: the console sends
        /// the returned raw bytes back with the HTTPS settings.
        /// </summary>
        public CACertificateInformation ImportCACertificate(string certificatePath)
        {
            return this.ImportProtectedCACertificate(certificatePath, null);
        }

        public CACertificateInformation ImportProtectedCACertificate(string certificatePath, string certificatePassword)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Importing CA certificate from {0}", certificatePath);
            using (X509Certificate2 certificate = new X509Certificate2(certificatePath, certificatePassword, X509KeyStorageFlags.Exportable))
            {
                // The proxy signs the certificates of inspected sites with the CA's private key,
                // so a certificate without one is of no use.
                if (!certificate.HasPrivateKey)
                {
                    throw new CryptographicException(string.Format("The certificate in {0} has no private key", certificatePath));
                }

                return GetCACertificateInformation(certificate, ExportPfx(certificate));
            }
        }

        /// <summary>
        /// Makes a self-signed CA certificate with a new 2048-bit RSA key. Like an import, nothing
        /// is stored. CertificateRequest exists from .NET Framework 4.7.2; Mono 6.8 has it in
        /// System.dll rather than System.Core, so there this call fails to load the type.
        /// </summary>
        public CACertificateInformation CreateCACertificate(string distinguishedName, DateTime effectiveDate, DateTime expirationDate)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Creating CA certificate {0}, valid from {1} to {2}", distinguishedName, effectiveDate, expirationDate);
            using (RSA key = RSA.Create(2048))
            {
                CertificateRequest request = new CertificateRequest(new X500DistinguishedName(distinguishedName), key,
                                                                    HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
                request.CertificateExtensions.Add(new X509KeyUsageExtension(
                    X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign | X509KeyUsageFlags.DigitalSignature, true));
                request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));

                using (X509Certificate2 certificate = request.CreateSelfSigned(effectiveDate, expirationDate))
                {
                    return GetCACertificateInformation(certificate, ExportPfx(certificate));
                }
            }
        }

        /// <summary>
        /// Returns null when no CA certificate is set.
        /// </summary>
        public byte[] ExportCACertificate(SslCertificateType type)
        {
            ProxyConfiguration settings = this.LoadProxyConfiguration();
            if (settings.RawCACertificate == null)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "No CA certificate to export");
                return null;
            }

            return ExportCertificate(type, settings.RawCACertificate);
        }

        public byte[] ExportCustomCACertificate(SslCertificateType type, byte[] rawCACertificate)
        {
            return ExportCertificate(type, rawCACertificate);
        }

        public void ClearCACertificate()
        {
            lock (this.proxySettingsSyncObject)
            {
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Clearing CA certificate");
                ProxyConfiguration settings = ProxyConfiguration.GetProxyConfiguration();
                settings.RawCACertificate = null;
                ProxyConfiguration.SetProxyConfiguration(settings);
            }
        }

        #endregion

        #endregion

        #region Private Methods

        private ProxyConfiguration LoadProxyConfiguration()
        {
            lock (this.proxySettingsSyncObject)
            {
                return ProxyConfiguration.GetProxyConfiguration();
            }
        }

        /// <summary>
        /// Up and not loopback. Mono reports the loopback interface as Unknown rather than Up, so
        /// both tests are needed.
        /// </summary>
        private static IEnumerable<NetworkInterface> GetActiveAdapters()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                                   .Where(adapter => adapter.OperationalStatus == OperationalStatus.Up &&
                                                     adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback);
        }

        private static void AddWPADIPAddresses(List<WPADIPAddress> addresses, IPAddressCollection serverAddresses, WPADIPAddressType type)
        {
            foreach (IPAddress serverAddress in serverAddresses.Where(address => address.AddressFamily == AddressFamily.InterNetwork))
            {
                string name = serverAddress.ToString();
                if (!addresses.Any(address => address.WPADIPAddressType == type && address.Name == name))
                {
                    addresses.Add(new WPADIPAddress { Name = name, WPADIPAddressType = type });
                }
            }
        }

        /// <summary>
        /// The raw form kept in ProxyConfig.xml: PKCS#12 with the private key and an empty
        /// password. An empty password rather than none, because Mono can't read back a PKCS#12
        /// it exported without one.
        /// </summary>
        private static byte[] ExportPfx(X509Certificate2 certificate)
        {
            return certificate.Export(X509ContentType.Pfx, string.Empty);
        }

        private static X509Certificate2 LoadCertificate(byte[] rawCACertificate)
        {
            return new X509Certificate2(rawCACertificate, string.Empty, X509KeyStorageFlags.Exportable);
        }

        /// <summary>
        /// Cert gives the DER certificate alone, to install on client machines; Pfx gives it with
        /// its private key.
        /// </summary>
        private static byte[] ExportCertificate(SslCertificateType type, byte[] rawCACertificate)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Exporting CA certificate as {0}", type);
            using (X509Certificate2 certificate = LoadCertificate(rawCACertificate))
            {
                switch (type)
                {
                    case SslCertificateType.Cert:
                        return certificate.Export(X509ContentType.Cert);
                    case SslCertificateType.Pfx:
                        return ExportPfx(certificate);
                    default:
                        throw new ArgumentOutOfRangeException("type");
                }
            }
        }

        private static CACertificateInformation GetCACertificateInformation(byte[] rawCACertificate)
        {
            using (X509Certificate2 certificate = LoadCertificate(rawCACertificate))
            {
                return GetCACertificateInformation(certificate, rawCACertificate);
            }
        }

        private static CACertificateInformation GetCACertificateInformation(X509Certificate2 certificate, byte[] rawCACertificate)
        {
            return new CACertificateInformation
            {
                IssuerName = certificate.Issuer,
                EffectiveDate = certificate.NotBefore.ToString(),
                ExpirationDateString = certificate.NotAfter.ToString(),
                RawCACertificate = rawCACertificate
            };
        }

        #endregion
    }
}
