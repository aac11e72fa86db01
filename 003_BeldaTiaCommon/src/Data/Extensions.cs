/*
 * String collection serialized with each element named Extension under the shared service
 * namespace.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [CollectionDataContract(ItemName = "Extension", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Extensions : Collection<string>
    { }
}
