using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class EmailNotificationData
    {
        [DataMember]
        public string Message;

        // username
        [DataMember]
        public string Breacher;

        /// <summary>
        /// Included only when email notification is for the administrator(s)
        /// </summary>
        [DataMember]
        public string Url;

        /// <summary>
        /// Included only when email notification is for the administrator(s)
        /// </summary>
        [DataMember]
        public string RuleName;

        /// <summary>
        /// Defines if notification goes to the breacher or to the administrator(s)
        /// </summary>
        [DataMember]
        public Recipient Recipient;

        /// <summary>
        /// Addresses that the notification is sent to.
        /// </summary>
        [DataMember]
        public List<String> Emails;

        [DataMember]
        public HitsThreshold Hits;
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class AlertsFilter
    {
        [DataMember]
        public DateRange DateRange;

        [DataMember]
        public String NameFilter;

        [DataMember]
        public AlertType AlertType;

        /// <summary>
        /// AlertIDs is declared as IList, so any list implementation is accepted on the sending
        /// side.
        /// </summary>
        [DataMember]
        public IList<long> AlertIDs;
    }
}
