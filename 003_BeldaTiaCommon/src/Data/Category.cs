using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// A web site category. ID identifies it in the category groups; BcValue is the number the
    /// filter engine knows it by.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Category
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Group the category belongs to. The group lists this category again, so the reference
        /// is cleared before a whole group is sent.
        /// </summary>
        [DataMember]
        public CategoryType Type { get; set; }

        [DataMember]
        public int BcValue { get; set; }
    }
}
