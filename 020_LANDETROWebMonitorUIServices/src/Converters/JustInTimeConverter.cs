/*
 * Maps UI-side choices for top-N reports onto the just-in-time service's enums, with one extension
 * method per enum.
 */
using System;

using LANDETRO.WebMonitor.UI.Services.JustInTime;
using LANDETRO.WebMonitor.UI.Services.Models;

namespace LANDETRO.WebMonitor.UI.Services.Converters
{
    public static class JustInTimeConverter
    {
        public static JustInTime.TopCriteria ToServiceTopCriteria(this Models.TopCriteria topCriteria)
        {
            // Three criteria are supported. Any other value, such as an integer cast to the enum,
            // throws ArgumentException with a message that names the value.
            switch (topCriteria)
            {
                case Models.TopCriteria.Users:
                    return JustInTime.TopCriteria.Users;
                case Models.TopCriteria.WebApplications:
                    return JustInTime.TopCriteria.WebApplications;
                case Models.TopCriteria.WebCategories:
                    return JustInTime.TopCriteria.WebCategories;
                default:
                    throw new ArgumentException($"Failed to convert {topCriteria} to services TopCriteria");
            }
        }

        public static JustInTime.TopMetric ToServiceTopMetric(this Models.TopMetric topMetric)
        {
            // Only ByUsers and ByBandwidth convert. Every other value throws ArgumentException in
            // the same way.
            switch (topMetric)
            {
                case Models.TopMetric.ByUsers:
                    return JustInTime.TopMetric.ByUsers;
                case Models.TopMetric.ByBandwidth:
                    return JustInTime.TopMetric.ByBandwidth;
                default:
                    throw new ArgumentException($"Failed to convert {topMetric} to services TopMetric");
            }
        }
    }
}
