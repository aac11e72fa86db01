/*
 * String collection serialized with each element named Query, used by DecomposedUrlFilter's
 * Queries member.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [CollectionDataContract(ItemName = "Query", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class QueriesList : Collection<string>
    { }
}
