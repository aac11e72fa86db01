/*
 * Schedule settings for an engine run, sent as a data contract; ToString puts every member on one
 * line of text.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class EngineSettings
    {
        [DataMember]
        public bool Enabled;
        
        [DataMember]
        public int CheckInterval;
        
        [DataMember]
        public int WeeksInterval;

        [DataMember]
        public DaysOfTheWeek DayOfTheWeek;
        
        [DataMember]
        public System.DateTime RunAt;

        public override string ToString()
        {
            // DayOfTheWeek prints as its enum name, and RunAt uses DateTime's default format,
            // which depends on the culture.
            return string.Format( "Enabled: {0}, CheckInterval: {1}, WeeksInterval: {2}, DayOfTheWeek: {3}, RunAt: {4}", Enabled, CheckInterval, WeeksInterval, DayOfTheWeek, RunAt );
        }
    }
}
