/*
 * File type filter subtype selecting by a numeric category id, inheriting the base Direction
 * member.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class FileTypeCategoryFilter : FileTypeFilter
    {
        [DataMember]
        public int FileTypeCategoryId { get; set; }
    }
}
