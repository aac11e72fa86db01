/*
 * Mirrors the shieldapi enums and structs in managed code and declares P/Invoke entry points into
 * Shield\shieldapi.dll. Filters and addresses are opaque native handles (IntPtr) returned through
 * out parameters by the Create calls. Filters are then configured by the Set calls and added with
 * ShieldInsertFilter; the Free calls take the same handle types back. Every entry point returns a
 * ShieldError. Enums carry no explicit values, so each member's number is its declaration position
 * and must match the native numbering.
 */
using System;
using System.Runtime.InteropServices;

namespace BeldaTia.ShieldController
{
    #region Shield Api Structs And Enums

    /// <summary>
    /// Passed by ref to ShieldFilterSetDestinationPort; a struct has sequential layout by default,
    /// so field order and the ushort widths must match the native struct.
    /// </summary>
    public struct ShieldPortRange
    {
        public ushort startPort;

        public ushort endPort;
    }

    /// <summary>
    /// ProtocolTcp is 0 and ProtocolUdp is 1; reordering members changes what native code receives.
    /// </summary>
    public enum ShieldProtocol
    {
        ProtocolTcp,
        ProtocolUdp
    }

    public enum ShieldError
    {
        /// <summary>
        /// As the first member this is 0, so success can be checked against ShieldNoError or
        /// against zero.
        /// </summary>
        ShieldNoError,

        ShieldUnknownError,

        ShieldNotSupported,

        ShieldInvalidAction,

        ShieldNotSet,

        ShieldNotEnoughMemory,

        ShieldInvalidComplementFilter,

        ShieldFilterNotFound,

        ShieldAmbiguousMatch,

        ShieldProtocolIsNotTcp,

        ShieldDestinationPortNotSet,

        ShieldApplicationPathNotFound
    }

    public enum ShieldAction
    {
        ActionAccept,

        ActionDrop,

        ActionRedirect,

        ActionSnat
    }

    public enum ShieldLayer
    {
        LayerInbound,

        LayerOutbound,

        LayerForward,

        LayerConnect
    }

    /// <summary>
    /// Passed by ref to both redirect-filter creators, which take an IPv4 address as a uint
    /// together with a port.
    /// </summary>
    public struct ShieldDestination
    {
        public uint ip;

        public ushort port;
    }

    public enum ShieldConnectAction
    {
        /// <summary>
        /// The only member, so its value is 0.
        /// </summary>
        ConnectActionAccept
    }



    #endregion
    
    /// <summary>
    /// These are the layers on which filters are checked
    /// </summary>
    public enum Layer
    {
        /// <summary>
        /// Declared in the same order as ShieldLayer, so a cast between the two maps Inbound to
        /// LayerInbound and so on.
        /// </summary>
        Inbound,

        Outbound,

        Forward,

        Connect
    }

    /// <summary>
    /// Contains the native methods - functions from the shieldapi library
    /// </summary>
    static class NativeMethods
    {
        #region Forward Filters

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldCreateForwardFilter(ShieldAction action, out IntPtr filter);

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldCreateForwardRedirectFilter(ref ShieldDestination destination, out IntPtr filter);

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldFilterSetWeight(IntPtr filter, ulong weight);

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldFreeFilter(IntPtr filter);

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldFilterSetId(IntPtr filter, ref Guid id);

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldFilterGetId(IntPtr filter, ref Guid id);

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldFilterSetProtocol(IntPtr filter, ShieldProtocol protocol);

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldFilterSetDestinationPort(IntPtr filter, ref ShieldPortRange portRange);

        /// <summary>
        /// CharSet.Unicode marshals the path as a UTF-16 wide string.
        /// </summary>
        [DllImport(@"Shield\shieldapi.dll", CharSet = CharSet.Unicode)]
        internal static extern ShieldError ShieldFilterSetApplicationPath(IntPtr filter, string applicationPath);

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldInsertFilter(IntPtr filter);

        /// <summary>
        /// Takes no handle and acts on the library's state as a whole.
        /// </summary>
        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldDeleteRulesAndStop();

        /// <summary>
        /// Returns an array pointer and its size through out parameters; that pair is the input
        /// ShieldFreeShieldFilters takes.
        /// </summary>
        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldGetFiltersForLayer(ShieldLayer layer, out IntPtr filters, out UInt64 size);

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldFreeShieldFilters(IntPtr filters, UInt64 size);

        #endregion

        #region Connect Filters

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldCreateConnectFilter(ShieldConnectAction action, out IntPtr filter);

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldCreateConnectRedirectFilter(ref ShieldDestination destination, out IntPtr filter);

        #endregion

        #region Filter Rule Options

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldFilterSetInInterfaceIndex(IntPtr filter, uint index);

        /// <summary>
        /// The three address creators produce handles for ShieldFilterSetSourceAddress, and
        /// ShieldFreeAddress takes them back.
        /// </summary>
        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldCreateIpv4Address(uint ip, out IntPtr address);

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldCreateIpv4AddressRange(uint startIp, uint endIp, out IntPtr address);

        /// <summary>
        /// Takes the subnet as an address plus a mask, both as uint.
        /// </summary>
        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldCreateIpv4AddressSubnet(uint ip, uint mask, out IntPtr address);

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldFreeAddress(IntPtr address);

        [DllImport(@"Shield\shieldapi.dll")]
        internal static extern ShieldError ShieldFilterSetSourceAddress(IntPtr filter, IntPtr shieldAddress);

        #endregion
    }
}
