/*
 * Contract that supplies a ProxySettings object on request.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface ICallHomeProxySettingsProvider
    {
        ProxySettings GetProxySettings();
    }
}
