/*
 * Exposes over WCF the proxy configuration: general, cache and HTTPS settings as Get/Set pairs
 * with bool results. It also offers checks for proxy chaining and port 80, and lookups of WPAD and
 * internal IP addresses. The CA certificate operations import one from a path, with or without a
 * password, create one from a distinguished name and validity dates, and export certificates as
 * raw bytes.
 */
namespace BeldaTia.Core
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IProxySettingsService
    {
        [OperationContract]
        ProxySettingsData GetProxySettings();

        [OperationContract]
        bool SetProxySettings(ProxySettingsData config);

        [OperationContract]
        ProxyCacheSettingsData GetProxyCacheSettings();

        [OperationContract]
        bool SetProxyCacheSettings(ProxyCacheSettingsData config);

        [OperationContract]
        ProxyHttpsSettingsData GetProxyHttpsSettings();

        [OperationContract]
        bool SetProxyHttpsSettings(ProxyHttpsSettingsData config);

        /// <summary>
        /// Tests a ChainedProxyData passed in and returns only a bool.
        /// </summary>
        [OperationContract]
        bool TestProxyChaining(ChainedProxyData proxyData);

        [OperationContract]
        bool CheckPort80();

        [OperationContract]
        IEnumerable<WPADIPAddress> GetWPADIPAddresses();

        [OperationContract]
        IEnumerable<string> GetInternalIPs();

        [OperationContract]
        CACertificateInformation ImportCACertificate(string certificatePath);

        [OperationContract]
        CACertificateInformation ImportProtectedCACertificate(string certificatePath, string certificatePassword);

        /// <summary>
        /// The certificate is valid from effectiveDate until expirationDate, both passed as
        /// DateTime values.
        /// </summary>
        [OperationContract]
        CACertificateInformation CreateCACertificate(
            string distinguishedName, System.DateTime effectiveDate, System.DateTime expirationDate);

        /// <summary>
        /// Returns the certificate of the requested SslCertificateType as a byte array.
        /// </summary>
        [OperationContract]
        byte[] ExportCACertificate(SslCertificateType type);

        /// <summary>
        /// Unlike ExportCACertificate, the caller supplies the raw certificate bytes to export in
        /// the chosen SslCertificateType.
        /// </summary>
        [OperationContract]
        byte[] ExportCustomCACertificate(SslCertificateType type, byte[] rawCACertificate);
    }
}
