/*
 * Windows identity filter subtype that adds no members of its own.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class UserFilter : WindowsIdentityFilter
    {
    }
}
