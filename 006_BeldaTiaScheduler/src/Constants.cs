/*
 * Holds the number of days in a week for date arithmetic.
 */
namespace BeldaTia.Scheduler
{
    internal class Constants
    {
        public const byte DaysInWeek = 7;
    }
}
