/*
 * Splits a string on one character, giving an empty sequence for null or empty input instead of
 * throwing or returning one empty element.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace BeldaTia.Common.Utils
{
    public static class StringExtensions
    {
        public static IEnumerable<string> SplitSafe(this string source, char separator)
        {
            return String.IsNullOrEmpty(source) ? Enumerable.Empty<string>() : source.Split(separator);
        }
    }
}
