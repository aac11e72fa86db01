using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace BeldaTia.Common.Utils
{
    /// <summary>
    /// Represents a range of IP addresses.
    /// </summary>
    public class IPRange
    {
        private const int iPV4AddressBytes = 4;
        private const int numberOfIPsInRange = 2;

        private IPAddress startAddress;
        private IPAddress endAddress;

        /// <summary>
        /// Initializes an instance of an IP range using its string notation.
        /// </summary>
        /// <remarks>
        /// The range argument can hold full IP address on both sides of the range (e.g., 127.0.0.1-127.0.0.4, or A:B:C:D:E:F:G:1-A:B:C:D:E:F:G:H), or just the
        /// end of the range (e.g. 127.0.0.1-4 or A:B:C:D:E:F:G:F-H).
        /// </remarks>
        /// <param name="range">
        /// The string notation of the IP range to be used.
        /// </param>
        public IPRange(string range, char separator = '-')
        {
            var splittedRange = range.SplitSafe(separator).Where(r => !string.IsNullOrWhiteSpace(r)).Select(r => r.Trim());
            if (splittedRange.Count() == numberOfIPsInRange)
            {
                startAddress = IPAddress.Parse(splittedRange.ElementAt(0));
                string stringAddress = splittedRange.ElementAt(1);
                if (startAddress.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    // No special rules for IP v.6
                    endAddress = IPAddress.Parse(stringAddress);
                }
                else
                {
                    var items = stringAddress.SplitSafe('.');
                    // With fewer than four parts, the missing leading bytes are copied from the
                    // start address.
                    if (items.Count() == iPV4AddressBytes)
                    {
                        // Full IP address, 4 digits
                        endAddress = IPAddress.Parse(stringAddress);
                    }
                    else
                    {
                        // Partial IP address
                        byte[] startAddressBytes = startAddress.GetAddressBytes();
                        byte[] endAddressBytes = new byte[4];

                        int j = 0;
                        for (int i = 0; i < iPV4AddressBytes; i++)
                        {
                            endAddressBytes[i] = items.Count() < iPV4AddressBytes - i ?
                                startAddressBytes[i] :
                                byte.Parse(items.ElementAt(j++));
                        }

                        endAddress = new IPAddress(endAddressBytes);
                    }
                }
            }
            else
            {
                throw new ArgumentException("Specified argument does not represent a valid IP range.");
            }
        }

        /// <summary>
        /// Checks the existence of an ip address in the range.
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns>Whether the specified IP address is in the range.</returns>
        public bool IsInRange(string ipAddress)
        {
            bool isInRange = false;

            IPAddress address;
            IPAddress.TryParse(ipAddress, out address);

            if (address != null)
            {
                // An address of the other family (IPv4 against IPv6) is never in range.
                if (address.AddressFamily == startAddress.AddressFamily)
                {
                    isInRange = true;

                    byte[] startBytes = startAddress.GetAddressBytes();
                    byte[] endBytes = endAddress.GetAddressBytes();
                    byte[] addrBytes = address.GetAddressBytes();

                    bool lowerBoundary = true, upperBoundary = true;

                    // Stops early once both sides are settled or the address is already out of
                    // range.
                    for (int i = 0; i < startBytes.Length && (lowerBoundary || upperBoundary) && isInRange != false; i++)
                    {
                        if ((lowerBoundary && addrBytes[i] < startBytes[i]) ||
                            (upperBoundary && addrBytes[i] > endBytes[i]))
                        {
                            isInRange = false;
                        }

                        lowerBoundary &= (addrBytes[i] == startBytes[i]);
                        upperBoundary &= (addrBytes[i] == endBytes[i]);
                    }
                }
            }
            else
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Failed to parse ipAddress: {0}", ipAddress);
            }

            return isInRange;
        }

        /// <summary>
        /// Converts the string representation of an IP range to its IPRange equivalent.
        /// A return value indicates whether the conversion succeeded.
        /// </summary>
        /// <param name="range">
        /// A string containing an IP range to convert.
        /// </param>
        /// <param name="iPRange">
        /// When the method returns, contains the IPRange equivalent of the IP range 
        /// contained in s if the conversion succeeded, or null if the conversion failed. 
        /// The conversion fails if the s parameter is null or String.Empty, is not in
        /// the correct format, or represents an IP address family other than 
        /// InterNetworkV6 or InterNetworkV4. This parameter is passed uninitialized.
        /// </param>
        /// <returns>true if the conversion succeeded, otherwise false.</returns>
        public static bool TryParse(string range, out IPRange iPRange, char separator = '-')
        {
            iPRange = null;

            // Any constructor exception becomes false. A null or empty range splits to nothing and
            // is rejected.
            try
            {
                iPRange = new IPRange(range, separator);
            }
            catch
            {
                return false;
            }

            return true;
        }

        public List<string> IPRangeToIPList()
        {
            List<string> IPList = new List<string>();

            var ipRangeIPs = this.GetAllIPs();
            IPList = ipRangeIPs.Select(ip =>
            {
                //because we're interested in the IP string's, not the [ip object instance]
                var constructedIP = ip.ToString();
                return constructedIP;
            }).ToList();

            return IPList;
        }

        private IEnumerable<IPAddress> GetAllIPs()
        {
            // Validy checking omitted for earject exit checks
            byte[] startBytes = startAddress.GetAddressBytes();
            byte[] endBytes = endAddress.GetAddressBytes();

            int rangeCount = GetIPRangeCount(startBytes, endBytes);

            var ipList = new List<IPAddress>(Math.Max(rangeCount, 0));

            byte[] current = (byte[])startBytes.Clone();
            // Walks every address from start to end inclusive; a start above end gives an empty
            // list.
            while (CompareAddressBytes(current, endBytes) <= 0)
            {
                // current is changed in place by the next increment, so each address gets its own
                // copy.
                ipList.Add(new IPAddress((byte[])current.Clone()));
                // Incrementing past all-255 bytes wraps to zero and returns false, which ends the
                // walk at the top of the address space.
                if (!IncrementAddressBytes(current))
                {
                    break;
                }
            }

            return ipList;
        }

        private int GetIPRangeCount(byte[] startAddress, byte[] endAddress)
        {
            int multiplifer = 1;
            for (int i = 0; i < iPV4AddressBytes; ++i)
            {
                multiplifer *= ((endAddress[i] - startAddress[i]) + 1);
            }

            return multiplifer;
        }

        private static int CompareAddressBytes(byte[] left, byte[] right)
        {
            for (int i = 0; i < left.Length; ++i)
            {
                if (left[i] != right[i])
                {
                    // Comparing bytes from the front gives numeric order for big-endian address
                    // bytes. Both arrays must be the same length.
                    return left[i].CompareTo(right[i]);
                }
            }

            return 0;
        }

        private static bool IncrementAddressBytes(byte[] address)
        {
            for (int i = address.Length - 1; i >= 0; --i)
            {
                if (++address[i] != 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
