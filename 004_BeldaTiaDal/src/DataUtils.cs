using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal
{
    /// <summary>
    /// A a helper class containing common routines for interacting with a database server. 
    /// </summary>
    public class DataUtils
    {
        /// <summary>
        /// Retrieves a string from the specified column in the currenr reader row.
        /// Returns empty string if the database value is null.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="column">The column index.</param>
        /// <returns></returns>
        public static string ReadString(IDataReader reader, int column)
        {
            // Null comes back as string.Empty, so callers cannot tell a null column from an empty
            // one.
            if (reader.IsDBNull(column))
            {
                return string.Empty;
            }

            return reader.GetString(column);
        }

        /// <summary>
        /// Retrieves a date from the specified column in the currenr reader row.
        /// Returns DateTime.MinValue if the database value is null.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="column">The column index.</param>
        /// <returns></returns>
        public static DateTime ReadDateTime(IDataReader reader, int column)
        {
            if (reader.IsDBNull(column))
            {
                return DateTime.MinValue;
            }

            return reader.GetDateTime(column);
        }

        /// <summary>
        /// Retrieves a time from the specified column in the currenr reader row.
        /// Returns DateTime.MinValue if the database value is null.
        /// </summary>
        /// <param name="defaultDate">Default date</param>
        /// <param name="reader">The reader.</param>
        /// <param name="column">The column index.</param>
        public static DateTime ReadTime(DateTime defaultDate, IDataReader reader, int column)
        {
            if (reader.IsDBNull(column))
            {
                return DateTime.MinValue;
            }

            // Time columns can come back either as DateTime or as TimeSpan, so both types are
            // handled.
            var value = reader.GetValue(column); // Firebird 2.1 driver keeps returning SqlType.Time as DateTime 
                                                 // even though the underlying column type is Time
            if (value is DateTime)
            {
                var dateTime = (DateTime)value;
                // Only the time of day is kept, and it is placed on defaultDate's date. Fractions
                // of a second are dropped. For example, 14:05:09.7 read with default date
                // 2011-03-02 gives 2011-03-02 14:05:09.
                return new DateTime(defaultDate.Year, defaultDate.Month, defaultDate.Day,
                    dateTime.Hour, dateTime.Minute, dateTime.Second);
            }
            else if (value is TimeSpan)
            {
                // Unlike the DateTime branch, this keeps fractional seconds. A span of one day or
                // more spills into the following days.
                return defaultDate.AddSeconds(((TimeSpan)value).TotalSeconds);
            }

            // Any other value type falls back to the same sentinel used for null.
            return DateTime.MinValue;
        }

        /// <summary>
        /// Retrieves a Int16 from the specified column in the currenr reader row.
        /// Returns 0 if the database value is null or DBNull.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="column">The column index.</param>
        /// <returns>Int16 value or 0</returns>
        public static short ReadInt16(IDataReader reader, int column)
        {
            if (reader.IsDBNull(column))
            {
                return 0;
            }

            return reader.GetInt16(column);
        }

        /// <summary>
        /// Retrieves a Int32 from the specified column in the currenr reader row.
        /// Returns 0 if the database value is null or DBNull.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="column">The column index.</param>
        /// <returns>Int32 value or 0</returns>
        public static int ReadInt32(IDataReader reader, int column)
        {
            if (reader.IsDBNull(column))
            {
                return 0;
            }

            return reader.GetInt32(column);
        }

        /// <summary>
        /// Retrieves a Int64 from the specified column in the currenr reader row.
        /// Returns 0 if the database value is null or DBNull.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="column">The column index.</param>
        /// <returns>Int64 value or 0</returns>
        public static long ReadInt64(IDataReader reader, int column)
        {
            if (reader.IsDBNull(column))
            {
                return 0;
            }

            return reader.GetInt64(column);
        }

        /// <summary>
        /// Retrieves a decimal from the specified column in the currenr reader row.
        /// Returns 0 if the database value is null or DBNull.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="column">The column index.</param>
        /// <returns>Decimal value or 0</returns>
        public static decimal ReadDecimal(IDataReader reader, int column)
        {
            if (reader.IsDBNull(column))
            {
                return 0;
            }

            return reader.GetDecimal(column);
        }

        /// <summary>
        /// Converts a value returned by command.ExecuteScalar of a SELECT <simple_func>(...) query into int.
        /// Returns 0 if the value is null or DBNull.
        /// </summary>
        /// <param name="result">The result returned by command.ExecuteScalar()</param>
        /// <returns>Int32 value or 0</returns>
        public static int SafeConvertInt32(object result)
        {
            if (result == null || result == DBNull.Value)
            {
                return 0;
            }

            // Converted like the sibling helpers: Firebird 3 returns COUNT as a 64-bit integer.
            return Convert.ToInt32(result);
        }

        /// <summary>
        /// Converts a value returned by command.ExecuteScalar of a SELECT <simple_func>(...) query into long.
        /// Returns 0 if the value is null or DBNull.
        /// </summary>
        /// <param name="result">The result returned by command.ExecuteScalar()</param>
        /// <returns>Int64 value or 0</returns>
        public static long SafeConvertInt64(object result)
        {
            if (result == null || result == DBNull.Value)
            {
                return 0;
            }

            return Convert.ToInt64(result);
        }

        /// <summary>
        /// Converts a value returned by command.ExecuteScalar of a SELECT <simple_func>(...) query into string.
        /// Returns empty string if the value is null or DBNull.
        /// </summary>
        /// <param name="result">The result returned by command.ExecuteScalar()</param>
        /// <returns>String or empty string</returns>
        public static string SafeConvertString(object result)
        {
            if (result == null || result == DBNull.Value)
            {
                return string.Empty;
            }

            // A direct cast: a non-string scalar throws rather than being formatted.
            return (string)result;
        }

        /// <summary>
        /// Converts a value returned by command.ExecuteScalar of a SELECT <simple_func>(...) query into decimal.
        /// Returns 0 if the value is null or DBNull.
        /// </summary>
        /// <param name="result">The result returned by command.ExecuteScalar()</param>
        /// <returns>Decimal value or 0</returns>
        public static decimal SafeConvertDecimal(object result)
        {
            if (result == null || result == DBNull.Value)
            {
                return 0;
            }

            return Convert.ToDecimal(result);
        }

        /// <summary>
        /// Converts a value returned by command.ExecuteScalar of a SELECT <simple_func>(...) query into DateTime.
        /// Returns DateTime.MinValue if the value is null or DBNull.
        /// </summary>
        /// <param name="result">The result returned by command.ExecuteScalar()</param>
        /// <returns>DateTime value or DateTime.MinValue</returns>
        public static DateTime SafeConvertDate(object result)
        {
            // Null and DBNull both map to DateTime.MinValue, matching ReadDateTime, so callers
            // test against that single value.
            if ((result is DBNull) || (result == null))
            {
                return DateTime.MinValue;
            }

            return Convert.ToDateTime(result);
        }

        /// <summary>
        /// Calculates DateTime object from values retrieved from db and type of date summarizing
        /// </summary>
        /// <param name="dbYearValue">Year value</param>
        /// <param name="dbDateValue">Date value</param>
        /// <param name="chartType">Type according to which we summarize</param>
        /// <param name="range">Date range to get min and max accepted values</param>
        /// <returns>DateTime value</returns>
        public static DateTime CalculateDateValue(int dbYearValue, int dbDateValue, TimeScaleType chartType, DateRange range)
        {
            switch (chartType)
            {
                case TimeScaleType.Hour:
                    {
                        // For hourly charts dbDateValue is an hour offset from the start day of
                        // the range, and dbYearValue is ignored. For example, hour 13 with a range
                        // starting 2011-05-04 09:30 gives 2011-05-04 13:00.
                        var result = range.Start.Date;
                        result = result.AddHours(dbDateValue);
                        return result;
                    }
                case TimeScaleType.Day:
                    {
                        // dbDateValue is a 1-based day of the year. For example, year 2012 and
                        // value 60 gives February 29.
                        var result = new DateTime(dbYearValue, 1, 1);
                        result = result.AddDays(dbDateValue - 1);
                        return result;
                    }
                case TimeScaleType.Week:
                    {
                        var result = new DateTime(dbYearValue, 1, 1);
                        // Week numbers appear to follow the rule that week 1 contains the first
                        // Thursday. Week 1 takes this branch only when January 1 falls on Thursday
                        // to Saturday; the result is computed with Sunday as the week start.
                        if (dbDateValue > 1 || (dbDateValue == 1 && result.DayOfWeek >= DayOfWeek.Thursday))
                        {
                            // weekStart is the day offset of the first Sunday after January 1,
                            // from 1 to 7. A value of 7 means January 1 is itself a Sunday.
                            var weekStart = 7 - (int)result.DayOfWeek;
                            var numWeeks = weekStart < (int)DayOfWeek.Wednesday ? -1 : -2; // if first week of the year is the actual first week or not
                            // For example, 2015 starts on a Thursday, so weekStart is 3 and the
                            // offset is -2. Week 2 then gives 3 + 0 * 7 = 3 days, which is Sunday
                            // January 4.
                            var days = weekStart + (dbDateValue + numWeeks) * 7;
                            result = result.AddDays(days);
                        }
                        else
                        {
                            // Steps back to the Sunday on or before January 1, which may fall in
                            // the previous year. Week 0 also lands here.
                            var weekStart = -(int)result.DayOfWeek;
                            result = result.AddDays(weekStart);
                        }

                        return result;
                    }
                case TimeScaleType.Month:
                    {
                        var result = new DateTime(dbYearValue, 1, 1);
                        // dbDateValue is a 1-based month number. Values outside 1–12 simply roll
                        // into neighbouring years through AddMonths.
                        result = result.AddMonths(dbDateValue - 1);
                        return result;
                    }
            }

            // Any scale type not handled above yields DateTime.MinValue rather than throwing.
            return DateTime.MinValue;
        }

        /// <summary>
        /// Print db command for troubleshooting.
        /// </summary>
        /// <param name="command">Command to print</param>
        public static string PrintCommand(DbCommand command)
        {
            var message = new StringBuilder(command.CommandText);
            // Parameter values are written out in full, so the returned text contains the same
            // data that was bound to the command.
            foreach (DbParameter p in command.Parameters)
            {
                message.AppendLine();
                message.AppendFormat("{0}: {1}", p.ParameterName, p.Value);
            }
            return message.ToString();
        }

        /// <summary>
        /// Gets database command timeout from configuration file
        /// </summary>
        /// <returns>Command timeout in seconds</returns>
        public static int GetCommandTimeoutSec()
        {
            // the method can be reimplemented to use a configurable section handler,
            // but it probably does not make sense
            string timeoutStr = ConfigurationManager.AppSettings["DatabaseCommandTimeoutSec"];
            // Falls back to 30 seconds when the setting is missing or not an integer, because
            // TryParse overwrites timeout with 0 on failure. Zero and negative values parse
            // successfully and are returned unchanged.
            int timeout = 30;
            if (!int.TryParse(timeoutStr, out timeout))
            {
                timeout = 30;
            }
            return timeout;
        }

        /// <summary>
        /// Parses alert type from db value
        /// </summary>
        /// <param name="alertTypeDbValue">Alert type db value</param>
        /// <returns>Alert type</returns>
        public static ActionAlertType ParseAlertTypeFromDbValue(short alertTypeDbValue)
        {
            if (alertTypeDbValue == Constants.DbAlertTypeBlockedCategories)
            {
                return ActionAlertType.BlockedCategories;
            }
            else if (alertTypeDbValue == Constants.DbAlertTypeAccessedCategories)
            {
                return ActionAlertType.AccessedCategories;
            }
            else if (alertTypeDbValue == Constants.DbAlertTypeWarnedAndProceededAnyway)
            {
                return ActionAlertType.WarnedAndProceededAnyway;
            }
            else if (alertTypeDbValue == Constants.DbAlertTypeBandwidth)
            {
                return ActionAlertType.BandwidthOverall;
            }
            else if (alertTypeDbValue == Constants.DbAlertTypeBandwidthCategories)
            {
                return ActionAlertType.BandwidthCategory;
            }
            else if (alertTypeDbValue == Constants.DbAlertTypeBandwidthContentTypes)
            {
                return ActionAlertType.BandwidthContentType;
            }
            else
            {
                // Codes that are not recognised map to Unknown instead of throwing, so new
                // database values still load.
                return ActionAlertType.Unknown;
            }
        }

        /// <summary>
        /// Parses action type from db value
        /// </summary>
        /// <param name="activityDbValue">Activity type db value</param>
        /// <returns>Action type</returns>
        public static ActionType ParseActionTypeFromDbValue(int activityDbValue)
        {
            if (activityDbValue == Constants.DbActivityAllow)
            {
                return ActionType.Allowed;
            }

            if (activityDbValue == Constants.DbActivityBlocked)
            {
                return ActionType.Blocked;
            }

            if (activityDbValue == Constants.DbActivityLimited)
            {
                return ActionType.Limited;
            }

            if (activityDbValue == Constants.DbActivityWarned)
            {
                return ActionType.Warned;
            }

            if (activityDbValue == Constants.DbActivityWarnedAndContinue)
            {
                return ActionType.WarnedAndContinue;
            }

            // Any code that is not recognised, including values that are not logged, maps to
            // NotLogged.
            return ActionType.NotLogged;
        }

        /// <summary>
        /// Parses block action type from db value
        /// </summary>
        /// <param name="activityDbValue">Activity type db value</param>
        /// <returns>Block action type. Null if not block type</returns>
        public static BlockActionType? ParseBlockActionTypeFromDbValue(int activityDbValue)
        {
            if (activityDbValue == Constants.DbActivityBlocked)
            {
                return BlockActionType.Blocked;
            }

            if (activityDbValue == Constants.DbActivityLimited)
            {
                return BlockActionType.Limited;
            }

            if (activityDbValue == Constants.DbActivityWarned)
            {
                return BlockActionType.Warned;
            }

            if (activityDbValue == Constants.DbActivityWarnedAndContinue)
            {
                return BlockActionType.WarnedAndContinue;
            }

            // Allow and unknown codes both return null, because only blocking-style activities
            // have a block action.
            return null;
        }

        /// <summary>
        /// Parses message type from db value
        /// </summary>
        /// <param name="activityDbValue">Activity type db value</param>
        /// <returns>MessageType</returns>
        public static MessageType ParseMessageTypeFromDbValue(int activityDbValue)
        {
            if (activityDbValue == Constants.DbActivityAllow)
            {
                return MessageType.Allowed;
            }

            // Everything other than Allow, including unknown codes, counts as Blocked.
            return MessageType.Blocked;
        }

        /// <summary>
        /// Parses policy type from db value
        /// </summary>
        /// <param name="policyDbValue">Policy type value</param>
        /// <returns>PolicyType</returns>
        public static PolicyType ParsePolicyTypeFromDbValue(int policyDbValue)
        {
            if (policyDbValue == Constants.DbPolicyTypeSecurity)
            {
                return PolicyType.Security;
            }

            if (policyDbValue == Constants.DbPolicyTypeFilter)
            {
                return PolicyType.Filter;
            }

            // AV is the fallback for any code that is neither Security nor Filter.
            return PolicyType.AV;
        }

        /// <summary>
        /// Parses basic policy type from db value
        /// </summary>
        /// <param name="policyTypeValue">Policy type value</param>
        /// <returns>BasicPolicyType</returns>
        public static BasicPolicyType ParseBasicPolicyTypeFromDbValue(short policyTypeValue)
        {
            if (policyTypeValue == Constants.DbBasicPolicyTypeAntiphishing)
            {
                return BasicPolicyType.Antiphishing;
            }

            if (policyTypeValue == Constants.DbBasicPolicyTypeBlacklist)
            {
                return BasicPolicyType.AVBlacklist;
            }

            if (policyTypeValue == Constants.DbBasicPolicyTypeDownloadControl)
            {
                return BasicPolicyType.DownloadControl;
            }

            if (policyTypeValue == Constants.DbBasicPolicyTypeInstantMessaging)
            {
                return BasicPolicyType.InstantMessaging;
            }

            if (policyTypeValue == Constants.DbBasicPolicyTypeScanEngines)
            {
                return BasicPolicyType.AVScanEngines;
            }

            if (policyTypeValue == Constants.DbBasicPolicyTypeStreamingMedia)
            {
                return BasicPolicyType.StreamingMedia;
            }

            if (policyTypeValue == Constants.DbBasicPolicyTypeGaldeRel)
            {
                return BasicPolicyType.GaldeRel;
            }

            if (policyTypeValue == Constants.DbBasicPolicyTypeWebBrowsing)
            {
                return BasicPolicyType.WebBrowsing;
            }

            // Codes that are not recognised map to Unknown.
            return BasicPolicyType.Unknown;
        }
    }
}
