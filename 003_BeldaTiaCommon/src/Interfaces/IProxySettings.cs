/*
 * Declares the contract for proxy configuration: general, transparent, cache and HTTPS settings,
 * chained-proxy testing, WPAD and internal addresses, and the CA certificate used for HTTPS.
 * Settings travel as data objects, mostly in Get and Set pairs, and the setters report through a
 * bool.
 */
namespace BeldaTia.Common.Interfaces
{
    using System.Collections.Generic;
    using BeldaTia.Common.Data;

    public interface IProxySettings
    {
        ProxySettingsData GetProxySettings();

        bool SetProxySettings(ProxySettingsData config);

        string GetChainedProxyPassword();

        TransparentProxySettingsData GetTransparentProxySettings();

        /// <summary>
        /// Whether this operating system can run the shield driver that redirects traffic to the
        /// transparent proxy.
        /// </summary>
        bool IsOperatingSystemSupportedByShield();
     
        #region Cache Settings Data

        ProxyCacheSettingsData GetProxyCacheSettings();

        bool SetProxyCacheSettings(ProxyCacheSettingsData config);

        ProxyHttpsSettingsData GetProxyHttpsSettings();

        bool SetProxyHttpsSettings(ProxyHttpsSettingsData config);

        bool TestProxyChaining(ChainedProxyData proxyData);

        bool CheckPort80();

        IEnumerable<WPADIPAddress> GetWPADIPAddresses();

        IEnumerable<string> GetInternalIPs();

        #region JIRA: ADE-135
        /// <summary>
        /// A certificate can come from a file, from a password-protected file, or be created from a
        /// distinguished name and validity dates; each way returns the resulting certificate's
        /// information.
        /// </summary>
        CACertificateInformation ImportCACertificate(string certificatePath);

        CACertificateInformation ImportProtectedCACertificate(string certificatePath, string certificatePassword);

        CACertificateInformation CreateCACertificate(string distinguishedName, System.DateTime effectiveDate, System.DateTime expirationDate);

        byte[] ExportCACertificate(SslCertificateType type);

        /// <summary>
        /// Unlike ExportCACertificate, this takes the raw certificate bytes to export in the given
        /// format.
        /// </summary>
        byte[] ExportCustomCACertificate(SslCertificateType type, byte[] rawCACertificate);

        void ClearCACertificate();
        #endregion

        #endregion
    }
}
