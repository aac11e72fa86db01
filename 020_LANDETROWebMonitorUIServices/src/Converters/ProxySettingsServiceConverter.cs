/*
 * Maps the ProxySettings WPAD address source, DNS or DHCP, onto the model's WPADIPAddressType with
 * no fallback; any other value throws ArgumentOutOfRangeException.
 */
using System;

using LANDETRO.WebMonitor.UI.Services.Models;

namespace LANDETRO.WebMonitor.UI.Services.Converters
{
    public static class ProxySettingsServiceConverter
    {
        public static WPADIPAddressType ToWPADIPAddressType(ProxySettings.WPADIPAddressType type)
        {
            switch (type)
            {
                case ProxySettings.WPADIPAddressType.DNS:
                    return WPADIPAddressType.DNS;

                case ProxySettings.WPADIPAddressType.DHCP:
                    return WPADIPAddressType.DHCP;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
