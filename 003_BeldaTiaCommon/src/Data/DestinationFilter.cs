/*
 * Empty base type for rule destinations; the KnownType list lets the data contract serializer
 * accept the eight listed subtypes wherever a DestinationFilter is declared, so a new subtype must
 * be added here.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [KnownType(typeof(WebCategoryFilter))]
    [KnownType(typeof(MultipleWebCategoriesFilter))]
    [KnownType(typeof(ReputationIndexFilter))]
    [KnownType(typeof(MaliciousWebsitesFilter))]
    [KnownType(typeof(ApplicationFilter))]
    [KnownType(typeof(ApplicationCategoryFilter))]
    [KnownType(typeof(UrlDestinationFilter))]
    [KnownType(typeof(DecomposedUrlFilter))]
    public class DestinationFilter
    {
    }
}
