/*
 * Lists the available network devices as a NetworkDevice sequence.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface INetworkDevicesManager
    {
        IEnumerable<NetworkDevice> GetNetworkDevices();
    }
}
