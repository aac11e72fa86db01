/*
 * Names the kinds of alert settings exchanged as a data contract, numbered 0 to 6 with Unknown at
 * 7, and adds alias names for other readers. Each alias is only a second name for one of the eight
 * marked members. Parsing an alias string yields that member's number, and renumbering a marked
 * member moves every alias that points at it.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")] 
    public enum ActionAlertType : int
    {
        [EnumMember]
        BlockedCategoriesAlertSettings = 0,

        [EnumMember]
        AccessedCategoriesAlertSettings = 1,

        [EnumMember]
        WarnedAndProceededAnywayAlertSettings = 2,

        [EnumMember]
        BandwithAlertSettings = 3,

        [EnumMember]
        BandwithCategoriesAlertSettings = 4,

        [EnumMember]
        BandwithContentTypesAlertSettings = 5,

        [EnumMember]
        SecurityAlertSettings = 6,

        /// <summary>
        /// Unknown is the only marked member that no alias below points to.
        /// </summary>
        [EnumMember]
        Unknown = 7,
        // Names read by the DAL; not on the wire.
        BlockedCategories = BlockedCategoriesAlertSettings,
        /// <summary>
        /// Several names share one value here, so ToString on such a value may return any of them;
        /// compare values, not their printed names.
        /// </summary>
        BlockedCategory = BlockedCategoriesAlertSettings,
        AccessedCategories = AccessedCategoriesAlertSettings,
        AccessedCategory = AccessedCategoriesAlertSettings,
        WarnedAndProceededAnyway = WarnedAndProceededAnywayAlertSettings,
        WarnedAnyway = WarnedAndProceededAnywayAlertSettings,
        BandwidthOverall = BandwithAlertSettings,
        BandwidthExceed = BandwithAlertSettings,
        BandwidthCategory = BandwithCategoriesAlertSettings,
        BandwidthExceedCategory = BandwithCategoriesAlertSettings,
        BandwidthContentType = BandwithContentTypesAlertSettings,
        BandwidthExceedContent = BandwithContentTypesAlertSettings,
        Security = SecurityAlertSettings,
        // Names read by the alerting service.
        BockedCategories = BlockedCategoriesAlertSettings,
        Blocked = BlockedCategoriesAlertSettings,
        Accessed = AccessedCategoriesAlertSettings,
        Bandwidth = BandwithAlertSettings,
        BandwidthCategories = BandwithCategoriesAlertSettings,
        BandwidthContentTypes = BandwithContentTypesAlertSettings,
        BlockedSecurityThreatsCount = SecurityAlertSettings,
        SecurityBlocked = SecurityAlertSettings,
    }
}
