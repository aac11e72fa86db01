/*
 * Holds the proxy settings as public fields and persists them through Serializer to
 * ProxyConfig.xml in the application data folder. GetProxyConfiguration loads the file and falls
 * back to the constructor's defaults when nothing usable comes back; SetProxyConfiguration writes
 * a given instance back. UsersList and IpsList are excluded from the XML; they travel instead as
 * single strings through UsersInFilter and IPsInFilter, which join the lists with ';' when read
 * and split the text back into the lists when written. The file path is computed once and then
 * cached for the process.
 */
namespace BeldaTia.ConfigManager
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Authentication;
    using System.Text;
    using System.Xml.Serialization;

    using BeldaTia.Common;

    [Serializable]
    public class ProxyConfiguration
    {
        public string ExternalInterface;
        public string ProxyInterface;
        public Int32 PortNumber;
        public string AuthenticationType;
        public string DomainName;
        public string NetMask;
        public bool UseWPADService;
        public bool UseProxyAsIP;
        
        public string ChainedProxyName;
        public Int32 ChainedProxyPort;
        public string ChainedProxyUserName;
        /// <summary>
        /// Stored and returned exactly as assigned; this class neither encrypts nor decrypts it.
        /// </summary>
        public string ChainedProxyEncryptedPassword;

        public List<string> IPsThatWillNotBeAuthenticated;

        public FilterByUserType FilterUserType;

        // cache properties
        public Boolean IsCacheActive;
        public string ProxyCachePath;
        public int MaxCacheSizeKb;

        // HTTPS inspection properties
        public Boolean EnableHTTPSInspection;
        public Boolean BlockExpiredCertificates;
        public int ExpiredCertExtendedValidityDays;
        public Boolean BlockNotYetValidCertificates;
        public Boolean CheckForCertificateRevocation;
        public Boolean DisplayWarning;
        public List<string> DomainsExceptedFromHTTPSInspection;
        public List<string> UsersExceptedFromHTTPSInspection;
        public List<string> UserIPsExceptedFromHTTPSInspection;
        public byte[] RawCACertificate;
        public SslProtocols SslProtocolForRemoteServers;
        public List<string> CacheWhiteList;

        // transparent proxy properties
        public Boolean TransparentProxyEnabled;
        public Int32 TransparentProxyPort;
        public List<string> TransparentProxyExceptedClientIPs;

        /// <summary>
        /// Left out of the XML; its content is written and read through UsersInFilter.
        /// </summary>
        [XmlIgnore]
        public List<string> UsersList;

        /// <summary>
        /// Left out of the XML; its content is written and read through IPsInFilter.
        /// </summary>
        [XmlIgnore]
        public List<string> IpsList;

        /// <summary>
        /// Example: setting "u1, u2;;u3" fills UsersList with u1, u2, u3, and reading back gives
        /// "u1;u2;u3".
        /// </summary>
        public string UsersInFilter
        {
            get { return UsersToString(); }
            set { ExtractUsers(value); }
        }

        public string IPsInFilter
        {
            get { return IpsToString(); }
            set { ExtractIps(value); }
        }

        /// <summary>
        /// Returns "" when the list is null or empty; otherwise the items joined by ';'.
        /// </summary>
        protected string UsersToString()
        {
            if (UsersList != null && UsersList.Count > 0)
            {
                // Every item is followed by ';', and Count > 0 guarantees at least one, so the
                // trailing separator can always be removed.
                StringBuilder sb = new StringBuilder();
                foreach (string item in UsersList)
                {
                    sb.AppendFormat("{0};", item);
                }
                // Remove last ";"
                sb.Remove(sb.Length - 1, 1);
                return sb.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Clears the existing list in place rather than replacing it, so other references to
        /// UsersList see the new content; the argument must not be null because Split is called on
        /// it.
        /// </summary>
        protected void ExtractUsers(string strUsersList)
        {
            if (UsersList == null)
            {
                UsersList = new List<string>();
            }
            else
            {
                UsersList.Clear();
            }
            // Space, comma, semicolon and ampersand all separate names, so a name containing one
            // of them cannot round-trip; adjacent separators give empty pieces, which the length
            // check drops.
            string[] aux = strUsersList.Split(new char[] { ' ', ',', ';', '&' });
            foreach (string item in aux)
            {
                if (item.Length > 0)
                {
                    UsersList.Add(item);
                }
            }

        }

        /// <summary>
        /// Same rules as UsersToString, applied to IpsList.
        /// </summary>
        protected string IpsToString()
        {
            if (IpsList != null && IpsList.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string item in IpsList)
                {
                    sb.AppendFormat("{0};", item);
                }
                // Remove last ";"
                sb.Remove(sb.Length - 1, 1);
                return sb.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Same rules as ExtractUsers, applied to IpsList; IPsInFilter calls it when the XML is
        /// loaded.
        /// </summary>
        protected void ExtractIps(string strIpsList)
        {
            if (IpsList == null)
            {
                IpsList = new List<string>();
            }
            else
            {
                IpsList.Clear();
            }
            string[] aux = strIpsList.Split(new char[] { ' ', ',', ';', '&' });
            foreach (string item in aux)
            {
                if (item.Length > 0)
                {
                    IpsList.Add(item);
                }
            }

        }

        /// <summary>
        /// Every value set here is the default used when no saved configuration is loaded.
        /// </summary>
        public ProxyConfiguration()
        {
            AuthenticationType = "None";
            PortNumber = 8080;
            ProxyInterface = "0.0.0.0";
            ExternalInterface = "0.0.0.0";
            NetMask = "255.255.255.0";
            UseWPADService = true;
            ChainedProxyPort = 0;

            UseProxyAsIP = true;
            UsersList = new List<string>();
            IpsList = new List<string>();
            IPsThatWillNotBeAuthenticated = new List<string>();

            // cache
            IsCacheActive = false;
            // 512000 KB is 500 MB (512000 / 1024).
            MaxCacheSizeKb = 512000;

            // https
            EnableHTTPSInspection = false;
            BlockExpiredCertificates = false;
            ExpiredCertExtendedValidityDays = 0;
            BlockNotYetValidCertificates = false;
            CheckForCertificateRevocation = false;
            DisplayWarning = false;
            DomainsExceptedFromHTTPSInspection = new List<string>();
            UserIPsExceptedFromHTTPSInspection = new List<string>();
            // SslProtocols.Default is SSL 3.0 and TLS 1.0 in .NET; TLS 1.1 and 1.2 are added to it
            // here.
            SslProtocolForRemoteServers = SslProtocols.Default | SslProtocols.Tls11 | SslProtocols.Tls12;

            //cache
            CacheWhiteList = new List<string>();

            // transparent proxy: off, with a port of its own beside the proxy's
            TransparentProxyEnabled = false;
            TransparentProxyPort = 8081;
            TransparentProxyExceptedClientIPs = new List<string>();

            //User Access control
            FilterUserType = FilterByUserType.None;

        }
        /// <summary>
        /// The 'as' cast yields null both when Serializer returns null and when it returns another
        /// type; either way a default instance is returned.
        /// </summary>
        public static ProxyConfiguration GetProxyConfiguration()
        {
            ProxyConfiguration settings = Serializer.DeserializeObject(ProxySettingsXmlPath, typeof(ProxyConfiguration)) as ProxyConfiguration;
            if (settings == null)
            {
                settings = new ProxyConfiguration();
            }
            return settings;
        }

        /// <summary>
        /// Returns false only for a null argument; otherwise true once SerializeObject returns,
        /// overwriting the file with the whole object.
        /// </summary>
        public static bool SetProxyConfiguration(ProxyConfiguration settings)
        {
            bool retVal = false;
            if (settings != null)
            {
                Serializer.SerializeObject(settings, ProxySettingsXmlPath);
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Filled on the first read of ProxySettingsXmlPath and reused afterwards, so a later
        /// change of the application data path is not picked up.
        /// </summary>
        private static string proxySettingsXmlPath = null;
        public static string ProxySettingsXmlPath
        {
            get
            {
                if (proxySettingsXmlPath == null)
                {
                    proxySettingsXmlPath = Path.Combine(new GeneralSettings().GetApplicationDataPath(), "ProxyConfig.xml");
                }
                return proxySettingsXmlPath;
            }
        }
    }
}
