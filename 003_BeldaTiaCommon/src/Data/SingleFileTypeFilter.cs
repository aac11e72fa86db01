/*
 * File type filter subtype naming one file type by numeric id, with a flag marking it as custom.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SingleFileTypeFilter : FileTypeFilter
    {
        [DataMember]
        public int FileTypeId { get; set; }

        [DataMember]
        public bool IsCustom { get; set; }
    }
}
