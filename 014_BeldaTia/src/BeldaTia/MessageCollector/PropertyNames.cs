/*
 * Gathers the string names used as property keys, so each name is spelled once and referenced
 * through a constant instead of a repeated literal.
 */
using System;

namespace BeldaTia.MessageCollector
{
    class PropertyNames
    {
        /// <summary>
        /// The stored text is Date, not AccessDate; anything matching on the string value sees
        /// Date.
        /// </summary>
        public const string AccessDate = "Date";
        public const string AccessFlag = "AccessFlag";
        public const string Action = "Action";
        public const string AvReason = "AvReason";
        public const string BitDefender = "BitDefender";
        public const string BytesIn = "BytesIn";
        public const string BytesOut = "BytesOut";
        public const string Category = "Category";
        public const string FromIP = "FromIP";
        public const string FullSite = "FullSite";
        public const string Hits = "Hits";
        public const string Kaspersky = "Kaspersky";
        public const string MimeType = "MimeType";
        public const string NonRef = "NonRef";
        public const string PayloadTypeIn = "PayloadTypeIn";
        public const string PayloadTypeOut = "PayloadTypeOut";
        public const string PolicyName = "PolicyName";
        public const string PolicyType = "PolicyType";
        public const string RealType = "RealType";
        public const string ReputationIndex = "ReputationIndex";
        public const string ServiceTypeIn = "ServiceTypeIn";
        public const string ServiceTypeOut = "ServiceTypeOut";
        public const string Site = "Site";
        public const string SoftblockAction = "SoftblockAction";
        public const string TimeFrom = "TimeFrom";
        public const string TimeTo = "TimeTo";
        /// <summary>
        /// Value is upper-case URL, which differs in case from the member name Url.
        /// </summary>
        public const string Url = "URL";
        public const string Username = "Username";
        /// <summary>
        /// Member name and value differ here: Vipre holds the text Norman, and that text is what
        /// callers receive.
        /// </summary>
        public const string Vipre = "Norman";
        public const string VirusName = "VirusName";
    }
}
