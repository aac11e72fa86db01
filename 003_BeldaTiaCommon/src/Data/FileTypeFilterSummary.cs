/*
 * Serializable set of three counts for files, file categories and custom files, emitted in that
 * order as fixed by Order.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class FileTypeFilterSummary
    {
        [DataMember(Order = 0)]
        public int FilesCount { get; set; }

        [DataMember(Order = 1)]
        public int FileCategoriesCount { get; set; }

        [DataMember(Order = 2)]
        public int CustomFileCount { get; set; }
    }
}
