/*
 * Pairs a version string with a build number string; neither member sets an Order for
 * serialization.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Configurations
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Versioning
    {
        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string BuildNumber { get; set; }
    }
}
