/*
 * Versioned wrapper around a sequence of file type categories; Order serializes Version before
 * CategoriesList, and any IEnumerable can be assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class FileTypeCategoryList
    {
        [DataMember(Order = 0)]
        public int Version { get; set; }

        [DataMember(Order = 1)]
        public IEnumerable<FileTypeCategory> CategoriesList { get; set; }
    }
}
