/*
 * Serializable schedule made of one time interval plus the weekdays it applies to, with TimeRange
 * serialized before Days.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class SchedulerFilter
    {
        [DataMember(Order = 0)]
        public TimeInterval TimeRange;

        /// <summary>
        /// Holds System.DayOfWeek values.
        /// </summary>
        [DataMember(Order = 1)]
        public List<DayOfWeek> Days;
    }
}
