using System.Collections.Generic;
using System.Linq;

namespace LANDETRO.WebMonitor.UI.Common.Extensions
{
    public static class EnumerableExtension
    {
        /// <summary>
        /// True for a null sequence and for one with no elements.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }
    }
}

namespace LANDETRO.WebMonitor.UI.Common.Extensions.EnumerableExtensions
{
    /// <summary>
    /// The same extension for the files that open this namespace.
    /// </summary>
    public static class EnumerableExtensions
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return EnumerableExtension.IsNullOrEmpty(source);
        }
    }
}
