/*
 * Holds an anonymization switch and two password strings as a data contract; none of the members
 * sets an Order, so they are written alphabetically.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class AnonymizationSettings
    {
        [DataMember]
        public bool Enabled;

        [DataMember]
        public string FirstPassword;

        [DataMember]
        public string SecondPassword;
    }
}
