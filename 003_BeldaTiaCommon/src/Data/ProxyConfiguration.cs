/*
 * Proxy configuration contracts: one switch for HTTP headers, and transparent proxy settings with
 * a port, the authentication choice and two exception lists of IPs kept as strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class ProxyHiddenSettingsData
    {
        [DataMember]
        public bool SetProxyHTTPHeaders;
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class TransparentProxySettingsData
    {
        [DataMember]
        public bool Enabled;

        [DataMember]
        public int TransparentProxyPort;

        [DataMember]
        public bool InheritGeneralProxyAuthSettings;

        [DataMember]
        public bool AuthenticationEnabled;

        [DataMember]
        public ProxyAuthenticationType AuthenticationType;

        /// <summary>
        /// Both lists are enumerables of text, so the contract does not check the addresses, and it
        /// can carry either null or empty.
        /// </summary>
        [DataMember]
        public IEnumerable<String> AuthenticationExceptedIPs;

        [DataMember]
        public IEnumerable<String> TransparentProxyExceptedClientIPs;
    }
}
