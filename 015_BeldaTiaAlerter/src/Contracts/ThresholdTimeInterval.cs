/*
 * Time units, from minute up to month, for threshold intervals, numbered from zero.
 */
namespace Contracts
{
    public enum ThresholdTimeInterval
    {
        minute = 0,
        hour = 1,
        day = 2,
        week = 3,
        month = 4,
    }
}
