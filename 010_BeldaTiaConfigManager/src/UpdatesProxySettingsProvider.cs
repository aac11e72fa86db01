/*
 * Works out the proxy that updates should use. An update proxy IP set under the updates registry
 * key wins, and then the port, user and password come from the same key. Otherwise, an enabled
 * chained proxy from the proxy settings supplies the name, the port and, if it uses alternative
 * credentials, its decrypted password. Any remaining gaps are filled: the IP becomes loopback, the
 * port becomes the main proxy port, and credentials are cleared when there is no user.
 */
using System.ComponentModel.Composition;
using System.Net;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// A service for querying current updates proxy configuration. 
    /// </summary>
    [Export(typeof(IUpdatesProxySettingsProvider))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class UpdatesProxySettingsProvider : IUpdatesProxySettingsProvider
    {
        private IProxySettings proxySettings;
        private IRegistryHelper registryHelper;
        /// <summary>
        /// Constructor
        /// </summary>
        [ImportingConstructor]
        public UpdatesProxySettingsProvider(IProxySettings proxySettings, IRegistryHelper registryHelper)
        {
            this.registryHelper = registryHelper;
            this.proxySettings = proxySettings;
        }

        public ProxySettings GetSettings()
        {
            string updateProxyIp = registryHelper.GetValue(@"SOFTWARE\LANDETRO\WebMonitor\Updates(AdminsOnly)", "UpdateProxyIP");
            string updateProxyPort = string.Empty;
            string updateUsername = string.Empty;
            string updateProxyPassword = string.Empty;
            // An IP that is empty or only whitespace counts as not set in the registry.
            if (string.IsNullOrWhiteSpace(updateProxyIp))
            {
                ChainedProxyData newChainedProxy = proxySettings.GetProxySettings().ChainedProxyData;
                // If the chained proxy is disabled, all four values stay empty at this point and
                // are filled by the defaults below.
                if (newChainedProxy.Enabled)
                {
                    updateProxyIp = newChainedProxy.Name;
                    updateProxyPort = newChainedProxy.Port.ToString();
                    if (newChainedProxy.UseAlternativeCredentials)
                    {
                        updateUsername = newChainedProxy.Username;
                        // The stored chained proxy password is decrypted here. The registry
                        // password below is used as read, with no decryption step.
                        updateProxyPassword = EncryptionHelper.EncryptionModuleDecrypt(proxySettings.GetChainedProxyPassword());
                    }
                }
            }
            else
            {
                updateProxyPort = registryHelper.GetValue(@"SOFTWARE\LANDETRO\WebMonitor\Updates(AdminsOnly)", "UpdateProxyPORT");
                updateUsername = registryHelper.GetValue(@"SOFTWARE\LANDETRO\WebMonitor\Updates(AdminsOnly)", "UpdateUser");
                updateProxyPassword = registryHelper.GetValue(@"SOFTWARE\LANDETRO\WebMonitor\Updates(AdminsOnly)", "UpdatePassword");
            }

            if (string.IsNullOrWhiteSpace(updateProxyIp))
            {
                updateProxyIp = IPAddress.Loopback.ToString();
            }

            if (string.IsNullOrWhiteSpace(updateProxyPort))
            {
                var settingData = proxySettings.GetProxySettings();
                // This also covers a registry IP set without a registry port.
                updateProxyPort = settingData.Port.ToString();
            }

            if (string.IsNullOrWhiteSpace(updateUsername))
            {
                // The password is dropped whenever the user is blank, even if a password was
                // found.
                updateUsername = string.Empty;
                updateProxyPassword = string.Empty;
            }

            return new ProxySettings
            {
                IP = updateProxyIp,
                Port = updateProxyPort,
                User = updateUsername,
                Password = updateProxyPassword
            };
        }
    }   
}
