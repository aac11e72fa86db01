using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;
using IPRange = BeldaTia.Common.Data.IPRange;

namespace BeldaTia.Net
{
    /// <summary>
    /// Reads an address filter's text with the network part's parser
    /// (<see cref="INetwork.ParseIpv4MultiFormat"/>): a single address ("10.0.0.5", start and end
    /// are the same object), a range ("10.0.0.5-10.0.0.9" or "10.0.0.5-9") or a subnet
    /// ("10.0.0.0/24" or "10.0.0.0/255.255.255.0").
    /// </summary>
    public static class IPRangeHelper
    {
        private static readonly INetwork network = new Network();

        public static IPRange Parse(string addressOrRange)
        {
            return network.ParseIpv4MultiFormat(addressOrRange);
        }
    }
}
