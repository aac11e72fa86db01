/*
 * DateTime extensions for week arithmetic, with the week start taken from the current thread's
 * culture.
 */
using System;

namespace BeldaTia.Alerter
{
    static class DateTimeExtentions
    {
        public static DateTime AddWeeks(this DateTime dt, double weeks)
        {
            return dt.AddDays(weeks * Constants.DaysInWeek);
        }

        public static DateTime StartOfWeek(this DateTime dt)
        {
            System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;

            DayOfWeek firstDay = ci.DateTimeFormat.FirstDayOfWeek;

            // Example: the first day is Monday and dt is a Sunday, so (7 + (0 - 1)) % 7 = 6 and
            // the date moves six days back, keeping the time of day.
            int diff = (Constants.DaysInWeek + (dt.DayOfWeek - firstDay)) % Constants.DaysInWeek;

            return dt.AddDays(-diff);
        }

        public static DateTime EndOfWeek(this DateTime dt)
        {
            return dt.StartOfWeek().AddDays(Constants.DaysInWeek);
        }
    }
}
