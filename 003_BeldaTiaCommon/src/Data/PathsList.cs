using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Serialized as a list of Path elements.
    /// </summary>
    [CollectionDataContract(ItemName = "Path", Namespace = "http://www.webmonitor-vendor.example/WebMonitor/Services/")]
    public class PathsList : Collection<string>
    { }
}
