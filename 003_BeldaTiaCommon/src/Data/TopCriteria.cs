/*
 * Ranking subjects Users, WebApplications and WebCategories, implicitly 0 to 2, serialized by
 * member name.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum TopCriteria
    {
        [EnumMember]
        Users,

        [EnumMember]
        WebApplications,

        [EnumMember]
        WebCategories,
    }
}
