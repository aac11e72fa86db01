namespace BeldaTia.Common.SystemWrappers
{
    using System;
    using System.ComponentModel.Composition;

    using BeldaTia.Common.Interfaces;

    [Export(typeof(ITime))]
    public class TimeWrapper : ITime
    {
        /// <summary>
        /// This method is a simple wrapper for DateTime.Now
        /// </summary>
        /// <returns>
        /// The current local time
        /// </returns>
        public DateTime GetCurrentTime()
        {
            return DateTime.Now;
        }
    }
}
