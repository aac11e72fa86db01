/*
 * String collection serialized with each element named Scheme, used by DecomposedUrlFilter's
 * Schemes member.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [CollectionDataContract(ItemName = "Scheme", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SchemesList : Collection<string>
    { }
}
