/*
 * Fires notifications when application control rules or gateway settings change, and passes the
 * new data along.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IAppEventListener
    {
        void FireAppControlRulesChanged(ApplicationPoliciesList policiesList);

        void FireGatewaySettingsChanged(GatewaySettingsData settings);
    }
}
