namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Download and patch progress states reported to callers.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum StatusMessage
    {
        [EnumMember]
        DownloadInProgress,

        [EnumMember]
        DownloadFinished,

        [EnumMember]
        DownloadFailed,

        [EnumMember]
        DownloadCanceled,

        [EnumMember]
        DownloadNotStarted,

        [EnumMember]
        ApplyingPatch,

        [EnumMember]
        UpToDate,

        [EnumMember]
        CheckingForUpdate,

        /// <summary>
        /// Idle: waiting for the engine's next scheduled check.
        /// </summary>
        [EnumMember]
        SettingTimer,

        /// <summary>
        /// The update was put off; its engine keeps its schedule.
        /// </summary>
        PostponeUpdate,

        Downloading = DownloadInProgress,

        // Names the auto-update reads; not on the wire.
        ReadyToUpdate = DownloadFinished,
        Successfully = DownloadFinished,
        Updated = DownloadFinished,
        AlreadyUpdated = UpToDate,
        ApplyingUpdates = ApplyingPatch,
        StoppedDownload = DownloadCanceled,
        Error = DownloadFailed
    }
}
