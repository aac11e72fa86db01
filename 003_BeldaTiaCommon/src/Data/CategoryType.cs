using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// A group of web site categories.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CategoryType
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Categories of the group; null in the copies of a group that a single category carries.
        /// </summary>
        [DataMember]
        public IEnumerable<Category> Categories { get; set; }
    }
}
