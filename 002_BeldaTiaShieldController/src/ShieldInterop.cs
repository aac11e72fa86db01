/*
 * Gives the rest of the assembly one internal entry point per native filtering function. Each
 * entry point forwards its arguments unchanged to NativeMethods and returns the native error code.
 * Handles created through out parameters, such as filters, addresses and filter arrays, must later
 * go to the matching free function. HandleShieldError turns any nonzero code into a
 * ShieldException, and every wrapper class here calls it right after each native call.
 */
using System;
using System.Runtime.InteropServices;
using BeldaTia.Common.Data;

namespace BeldaTia.ShieldController
{
    internal static class ShieldInterop
    {
        /// <summary>
        /// The new filter handle comes back through filter and is released with ShieldFreeFilter.
        /// </summary>
        internal static ShieldError ShieldCreateForwardFilter(ShieldAction action, out IntPtr filter)
        {
            return NativeMethods.ShieldCreateForwardFilter(action, out filter);
        }

        internal static ShieldError ShieldCreateForwardRedirectFilter(ref ShieldDestination destination, out IntPtr filter)
        {
            return NativeMethods.ShieldCreateForwardRedirectFilter(ref destination, out filter);
        }

        internal static ShieldError ShieldCreateConnectFilter(ShieldConnectAction action, out IntPtr filter)
        {
            return NativeMethods.ShieldCreateConnectFilter(action, out filter);
        }

        internal static ShieldError ShieldCreateConnectRedirectFilter(ref ShieldDestination destination, out IntPtr filter)
        {
            return NativeMethods.ShieldCreateConnectRedirectFilter(ref destination, out filter);
        }

        internal static ShieldError ShieldFilterSetWeight(IntPtr filter, ulong weight)
        {
            return NativeMethods.ShieldFilterSetWeight(filter, weight);
        }

        internal static ShieldError ShieldFreeFilter(IntPtr filter)
        {
            return NativeMethods.ShieldFreeFilter(filter);
        }

        internal static ShieldError ShieldFilterSetId(IntPtr filter, ref Guid id)
        {
            return NativeMethods.ShieldFilterSetId(filter, ref id);
        }

        /// <summary>
        /// The ID is written into the Guid passed by reference.
        /// </summary>
        internal static ShieldError ShieldFilterGetId(IntPtr filter, ref Guid id)
        {
            return NativeMethods.ShieldFilterGetId(filter, ref id);
        }

        internal static ShieldError ShieldFilterSetProtocol(IntPtr filter, ShieldProtocol protocol)
        {
            return NativeMethods.ShieldFilterSetProtocol(filter, protocol);
        }

        internal static ShieldError ShieldFilterSetDestinationPort(IntPtr filter, ref ShieldPortRange portRange)
        {
            return NativeMethods.ShieldFilterSetDestinationPort(filter, ref portRange);
        }

        internal static ShieldError ShieldFilterSetApplicationPath(IntPtr filter, string applicationPath)
        {
            return NativeMethods.ShieldFilterSetApplicationPath(filter, applicationPath);
        }

        internal static ShieldError ShieldInsertFilter(IntPtr filter)
        {
            return NativeMethods.ShieldInsertFilter(filter);
        }

        internal static ShieldError ShieldDeleteRulesAndStop()
        {
            return NativeMethods.ShieldDeleteRulesAndStop();
        }

        /// <summary>
        /// The out array holds size filter pointers and must be released with
        /// ShieldFreeShieldFilters using the same size.
        /// </summary>
        internal static ShieldError ShieldGetFiltersForLayer(ShieldLayer layer, out IntPtr filters, out ulong size)
        {
            return NativeMethods.ShieldGetFiltersForLayer(layer, out filters, out size);
        }

        internal static ShieldError ShieldFreeShieldFilters(IntPtr filters, ulong size)
        {
            return NativeMethods.ShieldFreeShieldFilters(filters, size);
        }

        internal static ShieldError ShieldFilterSetInInterfaceIndex(IntPtr filter, uint index)
        {
            return NativeMethods.ShieldFilterSetInInterfaceIndex(filter, index);
        }

        /// <summary>
        /// The ip argument is the host-order value built by ShieldAddress; the returned handle is
        /// released with ShieldFreeAddress.
        /// </summary>
        internal static ShieldError ShieldCreateIpv4Address(uint ip, out IntPtr address)
        {
            return NativeMethods.ShieldCreateIpv4Address(ip, out address);
        }

        internal static ShieldError ShieldCreateIpv4AddressRange(uint startIp, uint endIp, out IntPtr address)
        {
            return NativeMethods.ShieldCreateIpv4AddressRange(startIp, endIp, out address);
        }

        internal static ShieldError ShieldCreateIpv4AddressSubnet(uint ip, uint mask, out IntPtr address)
        {
            return NativeMethods.ShieldCreateIpv4AddressSubnet(ip, mask, out address);
        }

        internal static ShieldError ShieldFreeAddress(IntPtr address)
        {
            return NativeMethods.ShieldFreeAddress(address);
        }

        internal static ShieldError ShieldFilterSetSourceAddress(IntPtr filter, IntPtr shieldAddress)
        {
            return NativeMethods.ShieldFilterSetSourceAddress(filter, shieldAddress);
        }

        /// <summary>
        /// Zero means success. Any other value throws ShieldException carrying the function name,
        /// the code's enum text and its integer value. For example, code 5 gives
        /// "ShieldInsertFilter failed with error" followed by the enum name for 5, or by 5 if that
        /// value has no name.
        /// </summary>
        public static void HandleShieldError(ShieldError shieldError,
                                             string functionName)
        {
            if (Convert.ToInt32(shieldError) != 0)
            {
                string errorMessage = string.Format("{0} failed with error {1}",
                                                    functionName,
                                                    shieldError);
                throw new ShieldException(errorMessage,
                                          Convert.ToInt32(shieldError));
            }
        }
    }
}
