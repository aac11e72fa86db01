using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    /// <summary>
    /// This interface represents filter which can convert
    /// itself to RequestFilter.
    /// </summary>
    public interface RemoteFilter
    {
        /// <summary>
        /// Converts this filter to RequestFilter.
        /// </summary>
        RequestFilter AsRemoteFilter();
    }
}
