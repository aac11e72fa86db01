/*
 * Reads a loosely typed property dictionary into a RequestMessage, turning missing values into
 * nulls, zeros or fallbacks instead of failing. Every field goes through three helpers that read
 * strings, integers and dates, and numbers and dates are parsed with the invariant culture. Block
 * records get policy, threat and engine details on top of the access fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BeldaTia.Common.Data;
using BeldaTia.Common.Utils;

namespace BeldaTia.MessageCollector
{
    /// <summary>
    /// Turns the properties of a MiddleMan message (keys from <see cref="PropertyNames"/>) into a
    /// request message.
    /// </summary>
    static class ConversionMethods
    {
        /// <summary>
        /// Builds the request message of one web access record. A record without a URL gives null.
        /// Soft blocks become block messages told apart by their action type; non-cachable
        /// accesses become plain accesses.
        /// </summary>
        public static RequestMessage CreateRequestMessage(Dictionary<string, object> properties)
        {
            // This check comes first, so a record without a URL is dropped before any other
            // property is parsed.
            string url = GetString(properties, PropertyNames.Url);
            if (string.IsNullOrEmpty(url))
                return null;

            // A missing Action reads as 0 and is cast to MessageType as it is.
            var action = (MessageType)GetInt(properties, PropertyNames.Action);
            // A missing NonRef reads as 0 and so sets IsReferral to true. In an unchecked context
            // a ReputationIndex above 255 wraps when cast to byte, so 300 becomes 44.
            var message = new RequestMessage
            {
                Type = action == MessageType.BlockAction || action == MessageType.SoftBlockAction ? MessageType.BlockAction : MessageType.Access,
                Timestamp = GetDate(properties, PropertyNames.AccessDate) ?? DateTime.Now,
                Start = GetDate(properties, PropertyNames.TimeFrom),
                End = GetDate(properties, PropertyNames.TimeTo),
                URL = url,
                Username = GetString(properties, PropertyNames.Username),
                ComputerIP = GetString(properties, PropertyNames.FromIP),
                Category = GetString(properties, PropertyNames.Category),
                ReputationIndex = (byte)GetInt(properties, PropertyNames.ReputationIndex),
                IsReferral = GetInt(properties, PropertyNames.NonRef) == 0,
                BytesIn = GetInt(properties, PropertyNames.BytesIn),
                BytesOut = GetInt(properties, PropertyNames.BytesOut),
                MIMEType = GetString(properties, PropertyNames.MimeType),
                RealType = GetString(properties, PropertyNames.RealType),
                Application = GetString(properties, PropertyNames.ServiceTypeIn)
            };
            // Start falls back to Timestamp and End falls back to Start. A record with only an
            // access date gets all three equal; with no dates at all, all three take the current
            // local time.
            message.Start = message.Start ?? message.Timestamp;
            message.End = message.End ?? message.Start;

            // the site as the filter saw it, else the host of the URL
            UrlParser parser = new UrlParser(url);
            // An empty Site property is kept, because only null falls back to the parsed host.
            message.Site = GetString(properties, PropertyNames.Site) ?? parser.Site;
            message.URLPath = parser.UrlPath;
            message.URLParameters = parser.UrlQuery;
            message.Domain = parser.Domain;

            if (message.Type == MessageType.BlockAction)
            {
                // A value of 1 gives Warned and 2 gives WarnedAndContinue; any other value,
                // including a missing one read as 0, gives Blocked.
                long softblock = GetInt(properties, PropertyNames.SoftblockAction);
                message.ActionType = softblock == 1 ? BlockActionType.Warned :
                                     softblock == 2 ? BlockActionType.WarnedAndContinue :
                                     BlockActionType.Blocked;

                // DownloadControl maps to Download, and Antiphishing, ScanEngines and GaldeRel map
                // to Security. Every other type, including 0 for a missing value, maps to Filter.
                var basicPolicyType = (BasicPolicyType)GetInt(properties, PropertyNames.PolicyType);
                message.Policy = new PolicyInfo
                {
                    Name = GetString(properties, PropertyNames.PolicyName) ?? string.Empty,
                    BasicPolicyType = basicPolicyType,
                    Type = basicPolicyType == BasicPolicyType.DownloadControl ? PolicyType.Download :
                           basicPolicyType == BasicPolicyType.Antiphishing || basicPolicyType == BasicPolicyType.ScanEngines ||
                           basicPolicyType == BasicPolicyType.GaldeRel ? PolicyType.Security : PolicyType.Filter
                };

                string virusName = GetString(properties, PropertyNames.VirusName);
                if (!string.IsNullOrWhiteSpace(virusName))
                    message.Threat = new ThreatInfo { Name = virusName, Description = GetString(properties, PropertyNames.AvReason) };

                // the antimalware engines that found the threat
                message.Engines = new List<string>();
                // An engine counts when its property is present and non-zero, and the name added
                // is the property key itself. A block with no such engine keeps an empty list.
                foreach (string engine in new[] { PropertyNames.BitDefender, PropertyNames.Kaspersky, PropertyNames.Vipre })
                {
                    if (GetInt(properties, engine) != 0)
                        message.Engines.Add(engine);
                }
            }

            return message;
        }

        private static string GetString(Dictionary<string, object> properties, string name)
        {
            object value;
            return properties.TryGetValue(name, out value) && value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }

        /// <summary>
        /// A missing, null or empty value gives 0. Text that is not a whole number throws
        /// FormatException, as "1.5" does, and a value beyond the long range throws
        /// OverflowException.
        /// </summary>
        private static long GetInt(Dictionary<string, object> properties, string name)
        {
            string value = GetString(properties, name);
            return string.IsNullOrEmpty(value) ? 0 : Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        private static DateTime? GetDate(Dictionary<string, object> properties, string name)
        {
            object value;
            if (!properties.TryGetValue(name, out value) || value == null || value as string == string.Empty)
                return null;
            // A DateTime value is used unchanged. Any other value is parsed from its text, and
            // text that does not parse throws FormatException.
            return value is DateTime ? (DateTime)value : DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
        }
    }
}
