/*
 * Keeps a tab-separated blocklist up to date through the version-based EngineDownloader flow. A
 * gap of 1 to 99 versions is closed one version at a time: ApplyDifferentialUpdates downloads each
 * numbered diff file, merges it into the in-memory AntiPhDatabase, saves the file and writes the
 * reached version after each step. Larger gaps, and a local version not below the server's, take
 * DownloadFullDb, which unzips the package and rebuilds the blocklist file from its text.
 * AntiPhDatabase loads and saves entries under a lock, and a later Load overwrites keys that are
 * already present.
 */
namespace BeldaTia.AutoUpdate
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;

    using BeldaTia.AutoUpdate.Properties;

    using BeldaTia.Common;
    using BeldaTia.Common.Data;
    using BeldaTia.Common.Interfaces;

    internal class AntiPhDownloader : EngineDownloader
    {
        public AntiPhDownloader(IAutoUpdateSettingsManager settingsManager, IAutoUpdateDownloadSettings downloadSettings, LicensingController licensing)
            : base(settingsManager, downloadSettings, licensing)
        {
        }

        protected override void ApplyDifferentialUpdates()
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "applying differential updated on antiphishing");
            var database = new AntiPhDatabase();
            // The blocklist file and each diff share one line format, so diffs can be merged with
            // the same Load call.
            var path = Path.Combine(downloadParams.DownloadFolder, Settings.Default.AntiPhBlocklistDB);
            database.Load(path);
            AutoUpdateSettingsManager.SetAutoUpdateStatusMessage(engineType, StatusMessage.ApplyingUpdates);
            // Walks every missing version in turn. For example, with local 5 and server 7, diffs 6
            // and 7 are fetched and applied in that order.
            for(int i = localVersionInfo.Version + 1; i <= serverVersionInfo.Version; i++)
            {
                string diffFilename = string.Format(downloadParams.DiffFilenameFormat, i);
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "applying differential update, downloading incremental update file: {0}", diffFilename);
                // The path is rewritten from the previous file name to this diff's name.
                // DownloadIncrementalUpdates then stores the new name in VersionFilename, so the
                // next pass replaces this diff's name in turn.
                downloadParams.PostData.Path = downloadParams.PostData.Path.Replace(downloadParams.VersionFilename, diffFilename);
                DownloadIncrementalUpdates();
                UpdateStatus updateStatus = this.AutoUpdateSettingsManager.GetAutoUpdateStatus(engineType);
                if(updateStatus.DownloadCompleted)
                {
                    database.Load(Path.Combine(downloadParams.DownloadFolder, diffFilename));
                    database.Save(path);
                    // The version is written after each diff, so an exception on a later diff
                    // leaves the file at the last version fully applied.
                    VersionInfoSettings.WriteVersionInfoToFile(new VersionInfo { Version = i }, Path.Combine(downloadParams.DownloadFolder, downloadParams.RevisionFilename));
                    DeleteUpdatePatches(Path.Combine(downloadParams.DownloadFolder, diffFilename));
                }
                else
                {
                    // A diff that does not finish stops the loop. The versions already applied
                    // stay saved.
                    throw new Exception("The incremental download was not completed for APh");
                }
            }
            database.Save(path);
        }

        protected override void DownloadFullDb()
        {
            var downloader = new Downloader(AutoUpdateSettingsManager, licensing, engineType);
            downloader.Download(downloadParams);
            UpdateStatus updateStatus = this.AutoUpdateSettingsManager.GetAutoUpdateStatus(engineType);
            if (updateStatus.DownloadCompleted)
            {
                // The full package unzips into SourceFolder. Its text file (found under
                // RevisionFilename there) is converted into the binary-named blocklist file in
                // DownloadFolder.
                UnZipper.UnzipFile(downloadParams.DownloadFolder, downloadParams.SourceFolder, downloadParams.VersionFilename, false);
                var database = new AntiPhDatabase();
                var dbBin = Path.Combine(downloadParams.DownloadFolder, Settings.Default.AntiPhBlocklistDB);
                var dbTxt = Path.Combine(downloadParams.SourceFolder, downloadParams.RevisionFilename);
                database.Load(dbTxt);
                database.Save(dbBin);
                // The server version is recorded only after a completed download; otherwise
                // nothing here changes on disk.
                VersionInfoSettings.WriteVersionInfoToFile(serverVersionInfo, Path.Combine(downloadParams.DownloadFolder, downloadParams.RevisionFilename));
            }
        }

        protected override VersionInfo GetServerEngineVersionInfo()
        {
            var versionInfoParams = this.DownloadSettings.GetDownloadSettings(this.engineType, PatchType.Revision);
            Downloader downloader = new Downloader(this.AutoUpdateSettingsManager, this.licensing, this.engineType);
            // Asks the Downloader for server version info with its second argument true, while the
            // base class helper passes false.
            VersionInfo serverEngineVersionInfo = downloader.GetServerEngineVersionInfo<VersionInfo>(versionInfoParams, true);
            return serverEngineVersionInfo;
        }

        protected override bool IsDifferentialUpdateRequired()
        {
            int versionDifference = serverVersionInfo.Version - localVersionInfo.Version;
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "is antiph differential update required: server version {0}, local version {1}, diff: {2}", serverVersionInfo.Version, localVersionInfo.Version, versionDifference);
            // Only gaps of 1 to 99 use diffs. For example, server 150 and local 100 gives 50, so
            // diffs are used; local 0 and server 150 gives 150, so the full database is
            // downloaded.
            return 0 < versionDifference && versionDifference < 100;
        }
        private void DownloadIncrementalUpdates()
        {
            // Clears the completed flag before each download, so the DownloadCompleted check
            // afterwards reflects this diff and not the previous one.
            this.AutoUpdateSettingsManager.SetAutoUpdateDownloadCompleted(this.engineType, false);
            this.downloadParams.VersionFilename = Path.GetFileName(this.downloadParams.PostData.Path);
            var downloader = new Downloader(this.AutoUpdateSettingsManager, this.licensing, this.engineType);
            downloader.Download(this.downloadParams);
        }

    }

    internal class AntiPhDatabase
    {
        public AntiPhDatabase() { this.antiPhData = new Dictionary<string, string>(); }
        public void Load(string path)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "loading antiph database from path: {0}", path);
            lock(syncObject)
            {
                if(!File.Exists(path))
                {
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "creating antiph database file, at {0}", path);
                    // A missing file is created empty, so Load on it adds nothing, and the first
                    // diff can start from an empty database.
                    File.Create(path).Dispose();
                }

                var data = File.ReadAllLines(path);
                foreach (var item in data)
                {
                    // Each line must contain a tab. A line without one splits into a single part,
                    // and parts[1] throws IndexOutOfRangeException.
                    var parts = item.Split('\t');
                    // Assigning by key means a duplicate key keeps the value from the line read
                    // last.
                    this.antiPhData[parts[0]] = parts[1];
                }
            }
        }

        public void Save(string path)
        {
            lock (this.syncObject)
            {
                var newEntries = new List<string>();
                this.antiPhData.ToList().ForEach(ent => { newEntries.Add(string.Format(lineFormat, ent.Key, ent.Value)); });
                // Rewrites the whole file from the dictionary, one "key<tab>value" line per entry.
                File.WriteAllLines(path, newEntries);
            }
        }

        private Dictionary<string, string> antiPhData;
        private const string lineFormat = "{0}\t{1}";
        private object syncObject = new object();
    }
}
