/*
 * Wraps a file type sequence; its contract sets no namespace, unlike the neighboring contracts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract]
    public class FileTypesList
    {
        [DataMember]
        public IEnumerable<FileType> FileTypeList { get; set; }
    }

}
