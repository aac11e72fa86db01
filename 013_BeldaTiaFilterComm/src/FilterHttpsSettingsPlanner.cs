/*
 * MEF-exported planner that, on filter connection, reads the proxy HTTPS settings and forwards
 * only their DisplayWarning flag to the communicator.
 */
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
    [Export(typeof(IFilterPlanner))]
    public class FilterHttpsSettingsPlanner : IFilterPlanner
    {
        IProxySettings proxySettings;

        /// <summary>
        /// MEF accepts a private importing constructor, so composition can build the planner while
        /// code outside the class cannot construct it directly.
        /// </summary>
        [ImportingConstructor]
        private FilterHttpsSettingsPlanner(IProxySettings proxySettings)
        {
            this.proxySettings = proxySettings;
        }

        public string Id
        {
            get
            {
                return "filterHttpsSettingsPlanner";
            }
        }

        public uint Order
        {
            get
            {
                return 2;
            }
        }

        public void OnFilterConnected(IFilterConfigurationCommunicator communicator)
        {
            // Without injected proxy settings nothing is sent and nothing is logged.
            if (this.proxySettings != null)
            {
                Common.Data.ProxyHttpsSettingsData httpsSettings = this.proxySettings.GetProxyHttpsSettings();
                communicator.SetHttpsSettings(httpsSettings.DisplayWarning);
            }
        }
    }
}
