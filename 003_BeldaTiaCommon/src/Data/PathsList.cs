/*
 * String collection serialized with each element named Path, used by DecomposedUrlFilter.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [CollectionDataContract(ItemName = "Path", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class PathsList : Collection<string>
    { }
}
