/*
 * Contract that takes call-home data and proxy settings and returns an int result.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IAutoCheck
    {
        int AdvancedAutoCheck(CallHomeData data, ProxySettings proxySettings);
    }
}
