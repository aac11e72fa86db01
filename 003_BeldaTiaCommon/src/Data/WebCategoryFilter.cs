/*
 * Destination filter subtype carrying exactly one Category value; MultipleWebCategoriesFilter
 * holds a list instead.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class WebCategoryFilter : DestinationFilter
    {
        [DataMember]
        public Category Category { get; set; }
    }
}
