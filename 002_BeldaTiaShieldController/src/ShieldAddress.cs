/*
 * Wraps a native IPv4 address object that filters use as a match condition. A Create method
 * converts the text or IPAddress form to a host-order 32-bit value and asks the native library to
 * allocate the object. GetAddressPtr hands that handle to a filter, and Dispose or the finalizer
 * frees it. Native errors become ShieldException through HandleShieldError.
 */
using System;
using System.Linq;
using System.Net;
using BeldaTia.Common.Data;

namespace BeldaTia.ShieldController
{
    public class ShieldAddress : IDisposable
    {
        /// <summary>
        /// Stays zero until a Create call succeeds; a zero handle is never passed to the free call.
        /// </summary>
        private IntPtr addressPtr = IntPtr.Zero;
        private bool isDisposed;

        ~ShieldAddress()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The isDisposed check keeps a second Dispose, or the finalizer after an explicit Dispose,
        /// from freeing the handle again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }

            ShieldFreeAddress(addressPtr);

            isDisposed = true;
        }

        public void CreateIpv4Address(string ipv4Address)
        {
            this.CreateIpv4Address(IPAddress.Parse(ipv4Address));
        }

        public void CreateIpv4Address(IPAddress ipv4Address)
        {
            uint ip = BitConverter.ToUInt32(ipv4Address.GetAddressBytes()
                                                       .Reverse()
                                                       .ToArray(),
                                            0);
            ShieldError shieldError = ShieldInterop.ShieldCreateIpv4Address(ip,
                                                                            out addressPtr);
            ShieldInterop.HandleShieldError(shieldError,
                                            "ShieldCreateIpv4Address");
        }

        public void CreateIpv4AddressRange(string startIpv4Address,
                                           string stopIpv4Address)
        {
            this.CreateIpv4AddressRange(IPAddress.Parse(startIpv4Address),
                                        IPAddress.Parse(stopIpv4Address));
        }

        public void CreateIpv4AddressRange(IPAddress startIpv4Address,
                                           IPAddress stopIpv4Address)
        {
            uint startIp = BitConverter.ToUInt32(startIpv4Address.GetAddressBytes()
                                                                 .Reverse()
                                                                 .ToArray(),
                                                 0);
            uint stopIp = BitConverter.ToUInt32(stopIpv4Address.GetAddressBytes()
                                                               .Reverse()
                                                               .ToArray(),
                                                0);
            ShieldError shieldError = ShieldInterop.ShieldCreateIpv4AddressRange(startIp,
                                                                                 stopIp,
                                                                                 out addressPtr);
            ShieldInterop.HandleShieldError(shieldError,
                                            "ShieldCreateIpv4AddressRange");
        }

        public void CreateIpv4AddressSubnet(string ipv4Address,
                                            string ipv4Mask)
        {
            uint ip = BitConverter.ToUInt32(IPAddress.Parse(ipv4Address)
                                                     .GetAddressBytes()
                                                     .Reverse()
                                                     .ToArray(),
                                            0);
            uint mask = BitConverter.ToUInt32(IPAddress.Parse(ipv4Mask)
                                                       .GetAddressBytes()
                                                       .Reverse()
                                                       .ToArray(),
                                              0);
            ShieldError shieldError = ShieldInterop.ShieldCreateIpv4AddressSubnet(ip,
                                                                                  mask,
                                                                                  out addressPtr);
            ShieldInterop.HandleShieldError(shieldError,
                                            "ShieldCreateIpv4AddressSubnet");
        }

        /// <summary>
        /// The handle stays owned by this object, so the object must not be disposed while a filter
        /// call is using the handle.
        /// </summary>
        public IntPtr GetAddressPtr()
        {
            return addressPtr;
        }

        private void ShieldFreeAddress(IntPtr addressPtr)
        {
            if (addressPtr != IntPtr.Zero)
            {
                ShieldError freeFilterShieldError = ShieldInterop.ShieldFreeAddress(addressPtr);
                ShieldInterop.HandleShieldError(freeFilterShieldError,
                                                "ShieldFreeAddress");
            }
        }
    }
}
