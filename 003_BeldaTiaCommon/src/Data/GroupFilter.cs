using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// A Windows group identity.
    /// </summary>
    [DataContract( Namespace="http://www.webmonitor-vendor.example/WebMonitor/Services/" )]
    public class GroupFilter : WindowsIdentityFilter
    {
    }
}
