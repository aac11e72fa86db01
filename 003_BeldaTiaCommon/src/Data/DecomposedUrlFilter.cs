/*
 * Destination filter that splits a URL into four string collections for domains, paths, queries
 * and schemes, each with its own element name; Order fixes that sequence.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DecomposedUrlFilter : DestinationFilter
    {
        [DataMember(Order = 0)]
        public DomainsList Domains { get; set; }

        [DataMember(Order = 1)]
        public PathsList Paths { get; set; }

        [DataMember(Order = 2)]
        public QueriesList Queries { get; set; }

        [DataMember(Order = 3)]
        public SchemesList Schemes { get; set; }
    }
}
