/*
 * Identifies a quota by rule ID and username, and describes a quota query filter by username,
 * threshold type and name text.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class QuotaId
    {
        [DataMember]
        public string RuleId
        {
            get;
            set;
        }

        [DataMember]
        public string Username
        {
            get;
            set;
        }
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class QuotaFilter
    {
        [DataMember]
        public string Username
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a filter can leave the threshold type unset; it is then written as a nil
        /// element.
        /// </summary>
        [DataMember]
        public ThresholdType? Type
        {
            get;
            set;
        }

        [DataMember]
        public string NameFilter
        {
            get;
            set;
        }
    }
}
