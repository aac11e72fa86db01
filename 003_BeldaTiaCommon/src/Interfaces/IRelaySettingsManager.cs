/*
 * Reads and stores the relay settings, checks connectivity for any given settings and reports the
 * relay's current status.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IRelaySettingsManager
    {
        RelaySettings GetRelaySettings();

        void SetRelaySettings(RelaySettings relaySettings);

        RelayStatus CheckConnectivity(RelaySettings relaySettings);

        RelayStatus GetRelayStatus();
    }
}
