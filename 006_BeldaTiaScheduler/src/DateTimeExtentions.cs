/*
 * Week arithmetic on DateTime: adding whole or fractional weeks, and finding the first day of the
 * current or following week under the current thread's culture.
 */
using System;
using System.Threading;
using System.Globalization;

namespace BeldaTia.Scheduler
{
    static class DateTimeExtentions
    {
        public static DateTime AddWeeks(this DateTime dt, double weeks)
        {
            return dt.AddDays(weeks * Constants.DaysInWeek);
        }

        public static DateTime StartOfWeek(this DateTime dt)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            DayOfWeek firstDay = culture.DateTimeFormat.FirstDayOfWeek;
            // Days to step back, e.g. Wednesday with Monday first gives (7+2)%7 = 2; AddDays keeps
            // the time of day.
            return dt.AddDays(-((Constants.DaysInWeek + (dt.DayOfWeek - firstDay)) % Constants.DaysInWeek));
        }

        public static DateTime EndOfWeek(this DateTime dt)
        {
            return dt.StartOfWeek().AddDays(Constants.DaysInWeek);
        }
    }
}
