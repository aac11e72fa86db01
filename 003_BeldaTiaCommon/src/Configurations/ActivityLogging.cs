/*
 * Holds activity-logging settings as a data contract: two retention periods and an anonymization
 * status, all strings, plus two password strings and a Version number, written in the Order given
 * on each member.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Configurations
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ActivityLogging
    {
        [DataMember(Order = 1)]
        public string ActivityDataRetentionDays { get; set; }

        [DataMember(Order = 2)]
        public string EventLogDataRetentionDays { get; set; }

        [DataMember(Order = 3)]
        public string AnonymizationStatus { get; set; }

        [DataMember(Order = 4)]
        public string PasswordOne { get; set; }

        [DataMember(Order = 5)]
        public string PasswordTwo { get; set; }

        [DataMember(Order = 6)]
        public int Version { get; set; }
    }
}
