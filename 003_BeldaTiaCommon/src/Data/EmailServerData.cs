/*
 * Data contracts for the SMTP servers used to send email: each entry gives a service name,
 * address, port and SSL flag in that fixed order, and the settings object wraps the list with a
 * version.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class EmailServerData
    {
        [DataMember( Order = 1 )]
        public SmtpServiceName SmtpServiceName { get; set; }

        [DataMember( Order = 2 )]
        public String Address { get; set; }

        [DataMember( Order = 3 )]
        public UInt32 Port { get; set; }

        [DataMember( Order = 4 )]
        public Boolean EnableSsl { get; set; }
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class EmailServerSettingsData
    {
        /// <summary>
        /// Version has no Order, so it is written before EmailServerList, which carries Order 2.
        /// </summary>
        [DataMember]
        public int Version;

        [DataMember( Order = 2 )]
        public IEnumerable<EmailServerData> EmailServerList { get; set; }
    }
}
