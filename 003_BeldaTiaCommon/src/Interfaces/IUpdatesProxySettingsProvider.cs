/*
 * Provides the ProxySettings value that the updates code reads.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IUpdatesProxySettingsProvider
    {
        ProxySettings GetSettings();
    }
}
