/*
 * Shared constant values for the data layer: engine name strings, a schema version string, action
 * flag combinations, the byte codes stored for activities, policy types, alert types and basic
 * policy types, and fixed texts for file scan outcomes.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal
{
    internal class Constants
    {
        /// <summary>
        /// These three are const, so their text is compiled into each caller; the other members are
        /// static readonly and are read at run time.
        /// </summary>
        public const string VipreName = "VIPRE";
        public const string BitDefenderName = "Bitdefender";
        public const string KasperskyName = "Kaspersky";


        public static readonly string DBVersion = "7";

        /// <summary>
        /// Combines every listed ActionType flag; AllBlockedAction below is the same set without
        /// Allowed.
        /// </summary>
        public static readonly ActionType AllAction =
            ActionType.Blocked |
            ActionType.Allowed |
            ActionType.Limited |
            ActionType.Warned |
            ActionType.WarnedAndContinue;
        // To be used in SQL only to extend the results..... Not yet publicly available...
        public static readonly ActionType AllBlockedAction =
            ActionType.Blocked |
            ActionType.Limited |
            ActionType.Warned |
            ActionType.WarnedAndContinue;

        /// <summary>
        /// Because these byte codes are static readonly rather than const, they cannot be used as
        /// case labels in a switch and must be compared with if statements.
        /// </summary>
        public static readonly byte DbActivityNone = 0x00;
        public static readonly byte DbActivityAllow = 0x01;
        public static readonly byte DbActivityBlocked = 0x02;
        public static readonly byte DbActivityLimited = 0x03;
        public static readonly byte DbActivityWarned = 0x04;
        public static readonly byte DbActivityWarnedAndContinue = 0x05;

        public static readonly byte DbPolicyTypeSecurity = 0x00;
        public static readonly byte DbPolicyTypeFilter = 0x01;
        public static readonly byte DbPolicyTypeDownload = 0x02;

        /// <summary>
        /// Alert codes start at one, so zero matches no alert type here.
        /// </summary>
        public static readonly byte DbAlertTypeBlockedCategories = 0x01;
        public static readonly byte DbAlertTypeAccessedCategories = 0x02;
        public static readonly byte DbAlertTypeWarnedAndProceededAnyway = 0x03;
        public static readonly byte DbAlertTypeBandwidth = 0x04;
        public static readonly byte DbAlertTypeBandwidthCategories = 0x05;
        public static readonly byte DbAlertTypeBandwidthContentTypes = 0x06;
        public static readonly byte DbAlertTypeSecurity = 0x07;

        /// <summary>
        /// Basic policy codes run from one to nine, whereas the DbPolicyType codes start at zero.
        /// </summary>
        public static readonly byte DbBasicPolicyTypeAntiphishing = 0x01;
        public static readonly byte DbBasicPolicyTypeDownloadControl = 0x02;
        public static readonly byte DbBasicPolicyTypeWebFiltering = 0x03;
        public static readonly byte DbBasicPolicyTypeScanEngines = 0x04;
        public static readonly byte DbBasicPolicyTypeBlacklist = 0x05;
        public static readonly byte DbBasicPolicyTypeWebBrowsing = 0x06;
        public static readonly byte DbBasicPolicyTypeInstantMessaging = 0x07;
        public static readonly byte DbBasicPolicyTypeStreamingMedia = 0x08;
        public static readonly byte DbBasicPolicyTypeGaldeRel = 0x09;

        public static readonly string Scanned = "Scanned";
        public static readonly string Infected = "Infected";
        public static readonly string Suspected = "Suspected";
        /// <summary>
        /// Corrupted and CorruptedVirusName hold the same text, while Hidden is a longer message
        /// than HiddenVirusName.
        /// </summary>
        public static readonly string Corrupted = "Corrupted file";
        public static readonly string Hidden = "File could not be scanned. Password protected";
        public static readonly string CorruptedVirusName = "Corrupted file";
        public static readonly string HiddenVirusName = "Hidden File";
        public static readonly string FailedScanVirusName = "Failed Scan";
    }
}
