using System;

namespace BeldaTia.FilterComm
{
    internal static class Constants
    {
        /// <summary>
        /// Delay used before reconnecting to the filter configuration; five seconds.
        /// </summary>
        public static TimeSpan FilterConfigReconnectTimeSpan = new TimeSpan(0, 0, 5);

        /// <summary>
        /// How long a call to the filter configuration pipe may wait to connect or for an answer.
        /// </summary>
        public static readonly TimeSpan ThriftFilterConfigCommunicationTimeout = new TimeSpan(0, 0, 10);

        public static readonly string StringConversionWildCard = "*";
        /// <summary>
        /// Stands in for "*" in strings while they are converted, so a literal wildcard survives
        /// the conversion.
        /// </summary>
        public static readonly string WildCardPlaceHolder = "this_is_a_wild_card";
    }
}
