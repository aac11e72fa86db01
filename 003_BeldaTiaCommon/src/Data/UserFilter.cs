using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// A Windows user identity.
    /// </summary>
    [DataContract( Namespace="http://www.webmonitor-vendor.example/WebMonitor/Services/" )]
    public class UserFilter : WindowsIdentityFilter
    {
    }
}
