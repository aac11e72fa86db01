using System.ComponentModel.Composition;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.CallHome
{
    /// <summary>
    /// Calls home go out the way updates do: through the updates proxy (the registry's
    /// Updates(AdminsOnly) values, else the chained proxy, else this machine's proxy).
    /// </summary>
    [Export(typeof(ICallHomeProxySettingsProvider)), PartCreationPolicy(CreationPolicy.Shared)]
    public class CallHomeProxySettingsProvider : ICallHomeProxySettingsProvider
    {
        [Import]
        public IUpdatesProxySettingsProvider UpdatesProxySettingsProvider { get; set; }

        public ProxySettings GetProxySettings()
        {
            return UpdatesProxySettingsProvider.GetSettings();
        }
    }
}
