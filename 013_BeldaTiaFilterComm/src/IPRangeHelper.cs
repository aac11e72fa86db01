using System;
using System.Linq;
using System.Net;
using BeldaTia.Common.Data;

namespace BeldaTia.Net
{
    /// <summary>
    /// Reads an address filter's text: a single address ("10.0.0.5", start and end are the same
    /// object) or a range ("10.0.0.5-10.0.0.9", or with the end shortened to its last parts, as
    /// in "10.0.0.5-9").
    /// </summary>
    public static class IPRangeHelper
    {
        public static IPRange Parse(string addressOrRange)
        {
            var parts = addressOrRange.Split('-').Select(p => p.Trim()).ToArray();
            if (parts.Length > 2)
            {
                throw new FormatException(String.Format("not an address or range: {0}", addressOrRange));
            }

            var start = IPAddress.Parse(parts[0]);
            var end = start;
            if (parts.Length == 2)
            {
                var startParts = parts[0].Split('.');
                var endParts = parts[1].Split('.');
                end = IPAddress.Parse(endParts.Length < startParts.Length
                    ? String.Join(".", startParts.Take(startParts.Length - endParts.Length).Concat(endParts))
                    : parts[1]);
            }

            return new IPRange { StartAddress = start, EndAddress = end };
        }
    }
}
