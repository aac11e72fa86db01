/*
 * A group of file types serialized with DataContractSerializer under the shared service namespace,
 * carrying its ID, its Name and the FileType objects it holds.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// A named group of file types.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class FileTypeCategory
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public IEnumerable<FileType> FileTypes { get; set; }
    }
}
