using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    /// <summary>
    /// ConfigureTimeSlot sets the caching window in milliseconds that the getters below work over.
    /// </summary>
    public interface IJustInTimeDataProvider
    {
        /// <summary>
        /// Configures the internal data gathering algorithm
        /// </summary>
        /// <param name="timeSlotInMs">time slot in milliseconds in which data is cached and calculated</param>
        void ConfigureTimeSlot(uint timeSlotInMs);

        BandwidthDataInfo GetBandwidthDataInfo();

        WebSessionsCount GetWebSessionsCount();

        long GetMonitoredUsers();

        TopInfo GetTopUsersByBandwidth();

        TopInfo GetTopCategoriesByUsers();

        TopInfo GetTopCategoriesByBandwidth();

        TopInfo GetTopAppsByBandwidth();

        TopInfo GetTopAppsByUsers();

        TopFilterRules GetTopBlockingRules();

        SecurityStatus GetWebSecurityStatus();

        /// <summary>
        /// Sets how many entries the Top queries return.
        /// </summary>
        void SetTopCount(int count);

        IEnumerable<LicensedEntityData> GetLicensedUsers();
    }
}
