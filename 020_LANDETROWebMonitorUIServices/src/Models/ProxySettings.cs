/*
 * Plain data for the proxy and HTTPS pages: listening and authentication, the chained proxy, HTTPS
 * inspection, the CA certificate, the cache and WPAD addresses. None of the types validates its
 * values, so ports, paths and names are whatever the code that fills them sets.
 */
using System;
using System.Collections.Generic;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// The proxy page: listening, authentication, WPAD and the chained (upstream) proxy.
    /// </summary>
    public class ProxySettings
    {
        /// <summary>
        /// Server and Port are the proxy's own listening endpoint; ProxyServer and ProxyPort
        /// further down are the upstream one.
        /// </summary>
        public string Server { get; set; }

        public int Port { get; set; }

        public bool ListenOnAll { get; set; }

        public bool ProxyAuthenticationEnabled { get; set; }

        public bool BasicAuthenticationEnabled { get; set; }

        public IEnumerable<string> ExcludedIps { get; set; }

        public bool UseWpad { get; set; }

        public bool PublishIpInWpad { get; set; }

        public bool ChainedProxyEnabled { get; set; }

        public string ProxyServer { get; set; }

        public int ProxyPort { get; set; }

        public bool ProxyUseCurrentCredentials { get; set; }

        public string ProxyUsername { get; set; }

        public string ProxyPassword { get; set; }
    }

    /// <summary>
    /// HTTPS inspection options and the CA certificate in use, shown by issuer and expiry.
    /// </summary>
    public class HttpsScanningSettings
    {
        public bool Enabled { get; set; }

        public bool DisplayWarning { get; set; }

        public bool BlockExpiredCertificates { get; set; }

        /// <summary>
        /// An int beside the bool flags; this type gives no range for it.
        /// </summary>
        public int AcceptExpired { get; set; }

        public bool BlockNonValidated { get; set; }

        public bool RevocationCheck { get; set; }

        public string CertificateName { get; set; }

        /// <summary>
        /// Held as text, so any date formatting is done before the value lands here.
        /// </summary>
        public string ExpirationDateStr { get; set; }
    }

    public class CACertificateInformation
    {
        public string EffectiveDate { get; set; }

        public string ExpirationDateString { get; set; }

        public string IssuerName { get; set; }

        /// <summary>
        /// The certificate as raw bytes, next to the display strings above.
        /// </summary>
        public byte[] RawCACertificate { get; set; }
    }

    public class ProxyCacheSettingsData
    {
        public bool Enabled { get; set; }

        public int MaxSizeKb { get; set; }

        public string Path { get; set; }
    }

    public class WPADIPAddress
    {
        public string Name { get; set; }

        public WPADIPAddressType WPADIPAddressType { get; set; }
    }
}
