/*
 * Pairs a MIME string with an IsFinal flag, and wraps such pairs in a collection whose elements
 * serialize as DetectedMimeType.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DetectedMimeType
    {
        /// <summary>
        /// Order puts IsFinal ahead of Mime in serialized output.
        /// </summary>
        [DataMember(Order = 0)]
        public bool IsFinal { get; set; }

        [DataMember(Order = 1)]
        public string Mime { get; set; }
    }

    [CollectionDataContract(ItemName = "DetectedMimeType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DetectedMimeTypes : Collection<DetectedMimeType>
    { }
}
