using BeldaTia.Common.Data;

namespace BeldaTia.AutoUpdate
{
    /// <summary>
    /// Gives the request and the local folders and file names of one engine's update.
    /// </summary>
    public interface IAutoUpdateDownloadSettings
    {
        DownloadParameters GetDownloadSettings(EngineType engineType, PatchType forPatchType);
    }
}
