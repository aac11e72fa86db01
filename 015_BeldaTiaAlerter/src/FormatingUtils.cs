/*
 * Builds the localized plain-text parts of an alert email by appending resource format strings to
 * a shared StringBuilder. FormatActionAlertType writes the alert kind, a configured-values header
 * and each configured threshold beside its observed figure. It hands the bandwidth kinds to
 * FormatBandwidthAlert, which formats sizes through FormatBandwidthSize and FormatNumber.
 * FormatAlertType writes the time window, and FormatAlertPriority returns a priority label. All
 * number formatting follows the current culture, and none of the appending methods adds a newline
 * after its last line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using BeldaTia.Common.Data;
using BeldaTia.Common.Properties;

namespace BeldaTia.Alerter
{
    /// <summary>
    /// Static helpers with no state of their own; each call either returns a string or writes only
    /// into the StringBuilder it is given.
    /// </summary>
    class FormatingUtils
    {
        /// <summary>
        /// Appends one section for the alert's kind: a type line, the configured-values header, any
        /// category or content-type list, then the configured limit paired with count, the observed
        /// value. Unknown kinds append nothing. The Blocked, Accessed, WarnedAndProceededAnyway and
        /// SecurityBlocked kinds read their nullable setting through .Value, which throws
        /// InvalidOperationException when it is unset, so that setting must be filled for its kind.
        /// </summary>
        public static void FormatActionAlertType(ActionAlertSettings actionAlert, BandwidthData bandwidth, long count, StringBuilder body)
        {
            switch (actionAlert.AlertType)
            {
                // The three bandwidth kinds differ only in the list line written before the shared
                // bandwidth figures, and they do not use count.
                case ActionAlertType.Bandwidth:
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailActionAlertType, BeldaTia.Common.Properties.Resources.AlerterAlertEmailBandwithAlertSettings);
                    body.Append(Environment.NewLine);
                    body.Append(BeldaTia.Common.Properties.Resources.AlerterAlertEmailConfiguredValues);
                    body.Append(Environment.NewLine);

                    FormatBandwidthAlert(actionAlert, bandwidth, body);
                    break;
                case ActionAlertType.BandwidthCategories:
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailActionAlertType, BeldaTia.Common.Properties.Resources.AlerterAlertEmailBandwithCategoriesAlertSettings);
                    body.Append(Environment.NewLine);
                    body.Append(BeldaTia.Common.Properties.Resources.AlerterAlertEmailConfiguredValues);
                    body.Append(Environment.NewLine);
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailCategories, FormatStringList(actionAlert.Categories));
                    body.Append(Environment.NewLine);
                    
                    FormatBandwidthAlert(actionAlert, bandwidth, body);
                    break;
                case ActionAlertType.BandwidthContentTypes:
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailActionAlertType, BeldaTia.Common.Properties.Resources.AlerterAlertEmailBandwithContentTypesAlertSettings);
                    body.Append(Environment.NewLine);
                    body.Append(BeldaTia.Common.Properties.Resources.AlerterAlertEmailConfiguredValues);
                    body.Append(Environment.NewLine);
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailContentTypes, FormatContentTypeList(actionAlert.ContentTypes));
                    body.Append(Environment.NewLine);
                    
                    FormatBandwidthAlert(actionAlert, bandwidth, body);
                    break;
                case ActionAlertType.Blocked:
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailActionAlertType, BeldaTia.Common.Properties.Resources.AlerterAlertEmailBlockedCategoriesAlertSettings);
                    body.Append(Environment.NewLine);
                    body.Append(BeldaTia.Common.Properties.Resources.AlerterAlertEmailConfiguredValues);
                    body.Append(Environment.NewLine);
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailCategories, FormatStringList(actionAlert.Categories));
                    body.Append(Environment.NewLine);
                    // The configured threshold comes first and the observed count second, both as
                    // whole numbers.
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailBlockedCount, FormatNumber(actionAlert.BlockedCount.Value), FormatNumber(count));
                    break;
                case ActionAlertType.Accessed:
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailActionAlertType, BeldaTia.Common.Properties.Resources.AlerterAlertEmailAccessedCategoriesAlertSettings);
                    body.Append(Environment.NewLine);
                    body.Append(BeldaTia.Common.Properties.Resources.AlerterAlertEmailConfiguredValues);
                    body.Append(Environment.NewLine);
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailCategories, FormatStringList(actionAlert.Categories));
                    body.Append(Environment.NewLine);
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailAccessedCount, FormatNumber(actionAlert.AccessedCount.Value), FormatNumber(count));
                    break;
                case ActionAlertType.WarnedAndProceededAnyway:
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailActionAlertType, BeldaTia.Common.Properties.Resources.AlerterAlertEmailWarnedAndProceededAnywayAlertSettings);
                    body.Append(Environment.NewLine);
                    body.Append(BeldaTia.Common.Properties.Resources.AlerterAlertEmailConfiguredValues);
                    body.Append(Environment.NewLine);
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailCategories, FormatStringList(actionAlert.Categories));
                    body.Append(Environment.NewLine);
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailWarnedAndProceededAnywayCount, FormatNumber(actionAlert.WarnedAndProceededAnywayCount.Value), FormatNumber(count));
                    break;
                case ActionAlertType.SecurityBlocked:
                    // SecurityAlertType is tested as a set of flags: each set flag adds its label
                    // followed by ", ", in the fixed order GaldeRel, Antiphishing, Antivirus.
                    var securityAlertTypes = string.Empty;
                    if ((actionAlert.SecurityAlertType & SecurityAlertType.GaldeRel) == SecurityAlertType.GaldeRel)
                    {
                        securityAlertTypes += BeldaTia.Common.Properties.Resources.AlerterAlertEmailGaldeRel + ", ";
                    }
                    if ((actionAlert.SecurityAlertType & SecurityAlertType.Antiphishing) == SecurityAlertType.Antiphishing)
                    {
                        securityAlertTypes += BeldaTia.Common.Properties.Resources.AlerterAlertEmailAntiphishing + ", ";
                    }
                    if ((actionAlert.SecurityAlertType & SecurityAlertType.Antivirus) == SecurityAlertType.Antivirus)
                    {
                        securityAlertTypes += BeldaTia.Common.Properties.Resources.AlerterAlertEmailAntivirus + ", ";
                    }

                    // TrimEnd with a char array strips every trailing comma and space, which
                    // removes the final separator. With no flags set, the type placeholder
                    // receives an empty string.
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailActionAlertType, securityAlertTypes.TrimEnd(", ".ToCharArray()));
                    body.Append(Environment.NewLine);
                    body.Append(BeldaTia.Common.Properties.Resources.AlerterAlertEmailConfiguredValues);
                    body.Append(Environment.NewLine);
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailBlockedCount, FormatNumber(actionAlert.BlockedCount.Value), FormatNumber(count));
                    break;
                default:
                    break;
            }
        }

        public static string FormatStringList(List<string> list)
        {
            // An empty list yields an empty string, and a null list makes string.Join throw
            // ArgumentNullException.
            return string.Join(", ", list);
        }

        public static string FormatContentTypeList(List<ContentType> list)
        {
            // Projects each ContentType to its Name, so content types are listed in the same
            // comma-separated form as FormatStringList produces.
            return FormatStringList(list.Select((item) => item.Name).ToList());
        }

        /// <summary>
        /// Hourly windows show only start and end times, while daily and weekly windows show only
        /// dates; any other interval type appends nothing.
        /// </summary>
        public  static void FormatAlertType(TimeInterval timeInterval, StringBuilder body)
        {
            switch (timeInterval.Type)
            {
                case TimeIntervalType.Hourly:
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailAlertType, 
                                                              BeldaTia.Common.Properties.Resources.AlerterAlertEmailAlertTypeHourly, 
                                                              timeInterval.StartTime.ToShortTimeString(), 
                                                              timeInterval.EndTime.ToShortTimeString());
                    break;
                case TimeIntervalType.Daily:
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailAlertType,
                                                               BeldaTia.Common.Properties.Resources.AlerterAlertEmailAlertTypeDaily,
                                                               timeInterval.StartTime.ToShortDateString(),
                                                               timeInterval.EndTime.ToShortDateString());
                    break;
                case TimeIntervalType.Weekly:
                    body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailAlertType,
                                                               BeldaTia.Common.Properties.Resources.AlerterAlertEmailAlertTypeWeekly,
                                                               timeInterval.StartTime.ToShortDateString(),
                                                               timeInterval.EndTime.ToShortDateString());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Chooses one form of configured limit in priority order. A total limit wins and is
        /// compared with BytesIn + BytesOut; otherwise the download and upload limits are written
        /// on separate lines when both are set, or alone when only one is. Configured limits are
        /// scaled as kilobyte counts and observed values as bytes (sizeInBytes: true). With no
        /// limit set, nothing is appended.
        /// </summary>
        public static void FormatBandwidthAlert(ActionAlertSettings actionAlert, BandwidthData bandwidth, StringBuilder body)
        {
            if (actionAlert.Bandwidth.BytesTotal.HasValue)
            {
                body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailBodyBandwidthTotal, FormatBandwidthSize(actionAlert.Bandwidth.BytesTotal), FormatBandwidthSize(bandwidth.BytesIn + bandwidth.BytesOut, sizeInBytes: true));
            }
            else if (actionAlert.Bandwidth.BytesDownloaded.HasValue && actionAlert.Bandwidth.BytesUploaded.HasValue)
            {
                body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailBodyBandwidthDownloaded, FormatBandwidthSize(actionAlert.Bandwidth.BytesDownloaded), FormatBandwidthSize(bandwidth.BytesIn, sizeInBytes: true));
                body.Append(Environment.NewLine);
                body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailBodyBandwidthUploaded, FormatBandwidthSize(actionAlert.Bandwidth.BytesUploaded), FormatBandwidthSize(bandwidth.BytesOut, sizeInBytes: true));
            }
            else if (actionAlert.Bandwidth.BytesDownloaded.HasValue)
            {
                body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailBodyBandwidthDownloaded, FormatBandwidthSize(actionAlert.Bandwidth.BytesDownloaded), FormatBandwidthSize(bandwidth.BytesIn, sizeInBytes: true));
            }
            else if (actionAlert.Bandwidth.BytesUploaded.HasValue)
            {
                body.AppendFormat(BeldaTia.Common.Properties.Resources.AlerterAlertEmailBodyBandwidthUploaded, FormatBandwidthSize(actionAlert.Bandwidth.BytesUploaded), FormatBandwidthSize(bandwidth.BytesOut, sizeInBytes: true));
            }
        }

        /// <summary>
        /// Picks a unit by comparing size against two thresholds, kb and mb, whose values depend on
        /// sizeInBytes. When it is false, size counts kilobytes and the thresholds are 1024 and
        /// 1024²; when it is true, size counts bytes and they are 1024² and 1024³. Example in
        /// bytes: 5,242,880 is not below 1,048,576 but is below 1,073,741,824, so it becomes
        /// 5,242,880 / 1,048,576 = 5 followed by the MegaByte resource.
        /// </summary>
        public static string FormatBandwidthSize(long? size, bool sizeInBytes = false)
        {
            var result = string.Empty;

            double kb = sizeInBytes ? Constants.Kb * Constants.Kb : Constants.Kb;
            var mb = Constants.Kb * kb;
            // Lifted comparisons with a null size are all false, so null passes through every
            // branch and returns an empty string.
            if (size < kb)
            {
                // Below the first threshold the value is shown in kilobytes rounded to a whole
                // number: 1,500 bytes gives 1,500 / 1024 ≈ 1.46, shown as 1, while a kilobyte
                // count is shown as it is.
                var formattedSize = sizeInBytes ? size.Value / Constants.Kb : size.Value;
                result = string.Format("{0} {1}", FormatNumber(formattedSize), BeldaTia.Common.Properties.Resources.KiloByte);
            }
            else if (size < mb)
            {
                // Kilobyte example: 1536 is not below 1024 but is below 1,048,576, so 1536 / 1024
                // = 1.5, shown as 1.50 with the MegaByte resource.
                var formattedSize = size.Value / kb;
                result = string.Format("{0} {1}", FormatNumber(formattedSize, decimals: true), BeldaTia.Common.Properties.Resources.MegaByte);
            }
            else if (size >= mb)
            {
                // Every value from mb upward is shown in gigabytes, since there is no larger unit.
                var formattedSize = size.Value / mb;
                result = string.Format("{0} {1}", FormatNumber(formattedSize, decimals: true), BeldaTia.Common.Properties.Resources.GigaByte);
            }

            return result;
        }

        /// <summary>
        /// With decimals set, a value that is not a whole number gets exactly two decimal places;
        /// anything else is rounded to a whole number. Both use the current culture's separators,
        /// so 2.5 gives 2.50, 2.0 gives 2, and 2.4 without decimals gives 2.
        /// </summary>
        public static string FormatNumber(double number, bool decimals = false)
        {
            if (decimals && Math.Floor(number) != number)
            {
                return number.ToString("0.00", CultureInfo.CurrentCulture.NumberFormat);
            }
            else
            {
                return number.ToString("0", CultureInfo.CurrentCulture.NumberFormat);
            }
        }

        /// <summary>
        /// Maps a priority to its localized label; any value not listed returns an empty string
        /// rather than throwing.
        /// </summary>
        public static string FormatAlertPriority(PriorityType priorityType)
        {
            var e = priorityType;
            switch (e)
            {
                case PriorityType.High:
                    return BeldaTia.Common.Properties.Resources.AlerterAlertEmailPriorityHigh;
                case PriorityType.Medium:
                    return BeldaTia.Common.Properties.Resources.AlerterAlertEmailPriorityMedium;
                case PriorityType.Low:
                    return BeldaTia.Common.Properties.Resources.AlerterAlertEmailPriorityLow;
                default:
                    return string.Empty;
            }
        }
    }
}
