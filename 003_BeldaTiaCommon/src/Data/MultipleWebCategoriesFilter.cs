/*
 * Destination filter holding a list of categories, the multi-category counterpart of
 * WebCategoryFilter's single Category.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class MultipleWebCategoriesFilter : DestinationFilter
    {
        [DataMember]
        public List<Category> Categories { get; set; }
    }
}
