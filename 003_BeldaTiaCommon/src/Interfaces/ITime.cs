/*
 * Returns the current DateTime behind an interface that callers can replace.
 */
using System;

namespace BeldaTia.Common.Interfaces
{
    public interface ITime
    {
        DateTime GetCurrentTime();
    }
}
