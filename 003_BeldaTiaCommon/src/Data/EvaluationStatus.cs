/*
 * Serializable evaluation-period report with total days, days already passed and an expiry flag,
 * all set by the caller rather than computed here.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class EvaluationStatus
    {
        [DataMember]
        public int TotalEvaluationDays;

        [DataMember]
        public int EvaluationDaysPassed;

        [DataMember]
        public bool IsExpired;
    }
}
