/*
 * Reads and stores the relay settings that requests are forwarded through.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IRelayConfig
    {
        RelaySettings GetRelaySettings();

        void SetRelaySettings(RelaySettings relaySettings);
    }
}
