/*
 * Reads and replaces the gateway mode settings as one GatewaySettingsData object.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IGatewaySettings
    {
        GatewaySettingsData GetSettings();

        void UpdateSettings(GatewaySettingsData settings);
    }
}
