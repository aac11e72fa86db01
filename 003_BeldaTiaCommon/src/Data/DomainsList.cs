/*
 * String collection serialized with each element named Domain; DecomposedUrlFilter uses it for its
 * Domains member.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [CollectionDataContract(ItemName = "Domain", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DomainsList : Collection<string>
    { }
}
