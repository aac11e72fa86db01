/*
 * String collection serialized as a list whose elements are each named Mime under the shared
 * namespace.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BeldaTia.Common.Data
{
    [CollectionDataContract(ItemName = "Mime", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DeclaredMimeTypes : Collection<string>
    { }
}
