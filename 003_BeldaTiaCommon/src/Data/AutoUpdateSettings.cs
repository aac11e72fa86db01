using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Holds auto update settings
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AutoUpdateSettings
    {
        #region Public attributes

        /// <summary>
        /// Notify by email for successful applied patches
        /// </summary>
        [DataMember]
        public bool NotifySuccessfulAppliedPatches;

        /// <summary>
        /// Notify by email for successful updates of browser or application scanning engines
        /// </summary>
        [DataMember]
        public bool NotifySuccessfulUpdatesForSecEngines;

        /// <summary>
        /// Notify by email for successful updates of Webgrade
        /// </summary>
        [DataMember]
        public bool NotifySuccessfulUpdatesForWebgrade;

        /// <summary>
        /// List of engines with specific update intervals
        /// </summary>
        [DataMember]
        public List<AutoUpdateEngineData> Engines;

        #endregion

        #region Public properties

        /// <summary>
        /// Config version
        /// </summary>
        [DataMember]
        public int Version { get; set; }

        #endregion
    }

    /// <summary>
    /// Stores engine name and schedule
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AutoUpdateEngineData
    {
        #region Public attributes

        /// <summary>
        /// Engine type
        /// </summary>
        [DataMember]
        public EngineType EngineType;

        /// <summary>
        /// Engine settings
        /// </summary>
        [DataMember]
        public EngineSettings EngineSettings;

        /// <summary>
        /// Update status
        /// </summary>
        [DataMember]
        public UpdateStatus UpdateStatus;

        #endregion
    }

    #region Update status

    /// <summary>
    /// Progress for one engine update; DownloadedBytes against TotalDownloadSize gives the
    /// progress, for example 5,000,000 of 20,000,000 is 25 percent.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class UpdateStatus
    {
        #region Public attributes

        /// <summary>
        /// Amount of downloaded bytes until now
        /// </summary>
        [DataMember]
        public long DownloadedBytes;

        /// <summary>
        /// Total amount of bytes to download (during the current update)
        /// </summary>
        [DataMember]
        public long TotalDownloadSize;

        /// <summary>
        /// Status message to be displayed in the UI
        /// </summary>
        [DataMember]
        public StatusMessage StatusMessage;

        /// <summary>
        /// Flag that specifies whether the download has completed successfully
        /// </summary>
        [DataMember]
        public bool DownloadCompleted;

        /// <summary>
        /// Indicates whether the download should resume from where it left the last time
        /// </summary>
        [DataMember]
        public bool ShouldResume;

        /// <summary>
        /// Version of the engine on the update server
        /// </summary>
        [DataMember]
        public long LastServerEngineVersion;

        /// <summary>
        /// Version of the category 1 definitions file on the update server
        /// </summary>
        [DataMember]
        public long LastServerC1Version;

        /// <summary>
        /// Version of the category 2 definitions file on the update server
        /// </summary>
        [DataMember]
        public long LastServerC2Version;

        /// <summary>
        /// Version of the category 3 definitions file on the update server
        /// </summary>
        [DataMember]
        public long LastServerC3Version;

        /// <summary>
        /// Version of the engine on the local machine
        /// </summary>
        [DataMember]
        public long LastLocalEngineVersion;

        /// <summary>
        /// Version of the category 1 definitions file on the local machine
        /// </summary>
        [DataMember]
        public long LastLocalC1Version;

        /// <summary>
        /// Version of the category 2 definitions file on the local machine
        /// </summary>
        [DataMember]
        public long LastLocalC2Version;

        /// <summary>
        /// Version of the category 3 definitions file on the local machine
        /// </summary>
        [DataMember]
        public long LastLocalC3Version;

        /// <summary>
        /// Flag that specifies whether the update was canceled by the administrator
        /// </summary>
        [DataMember]
        public bool IsUpdateCanceled;

        /// <summary>
        /// Last successful update date
        /// </summary>
        [DataMember]
        public DateTime LastUpdated;

        /// <summary>
        /// Next update
        /// </summary>
        [DataMember]
        public DateTime NextUpdate;

        /// <summary>
        /// List of failed to download file which should be retried at next schedule
        /// </summary>
        [DataMember]
        public List<string> FailedDownloadFiles;

        #endregion
    }

    /// <summary>
    /// Patch manager settings together with the list of patches they apply to.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class PatchesUpdateInfo
    {
        [DataMember]
        public PatchManagerSettings PatchManagerSettings;

        [DataMember]
        public List<Patch> Patches;
    }

    /// <summary>
    /// One patch; Dependencies holds the Ids of other patches it depends on.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Patch
    {
        [DataMember]
        public Guid Id;

        [DataMember]
        public PatchStatus Status;

        [DataMember]
        public string FailedStatusReason;

        [DataMember]
        public List<Guid> Dependencies;

        /// <summary>
        /// A patch requires a patch manager of at least this version.
        /// </summary>
        [DataMember]
        public int PatchManagerMinRequiredVersion;

        [DataMember]
        public string PatchFileName;

        [DataMember]
        public DateTime PatchDate;

        [DataMember]
        public long PatchSize;

        [DataMember]
        public string TargetProductBuildNumber;

        [DataMember]
        public BeldaTiaVersionType TargetVersionType;

        [DataMember]
        public string PatchDescription;

        /// <summary>
        /// Stored as text, so checksums are compared as strings.
        /// </summary>
        [DataMember]
        public string CheckSum;

        [DataMember]
        public OS TargetOperatingSystem;
    }

    /// <summary>
    /// Identity, checksum and version of the patch manager.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class PatchManagerSettings
    {
        [DataMember]
        public Guid Id;

        [DataMember]
        public string Checksum;

        [DataMember]
        public int Version;
    }

    #endregion
}
