using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// The connectivity status of the relay, as checked or last seen.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RelayStatus
    {
    }
}
