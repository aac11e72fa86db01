/*
 * Base file type filter holding a direction; KnownType lets the serializer accept its single-type
 * and category subtypes in its place.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [KnownType(typeof(SingleFileTypeFilter))]
    [KnownType(typeof(FileTypeCategoryFilter))]
    public class FileTypeFilter
    {
        [DataMember]
        public InetDirection Direction { get; set; }
    }
}
