/*
 * Supplies the UserAgentsSettings value for the download window.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IDownloadWindowSettings
    {
        UserAgentsSettings GetDownloadWindowSettings();
    }
}
