using System;
using System.Diagnostics;
using System.IO;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// Provides functionality to backup the proxypac.pac file
    /// </summary>
    public class ProxyPacBackup
    {
        #region Constants
        /// <summary>
        /// If the file size differs from this value the backup will be performed
        /// Used to backup our valid (changeable) proxypac.pac
        /// </summary>
        private const int proxyPacDefaultFileSizeInBytes = 5428;
        /// <summary>
        /// The filename of the proxypac.pac file
        /// </summary>
        private const string proxyPacFileName = "proxypac.pac";
        /// <summary>
        /// The filename of the proxypac.bkp file
        /// </summary>
        private const string proxyPacBackupFileName = "proxypac.bkp";

        #endregion

        #region Properties

        /// <summary>
        /// The general settings
        /// </summary>
        public IGeneralSettings GeneralSettings { get; set; }

        #endregion

        #region Contructor
        /// <summary>
        /// Creates an instance of the ProxyPacBackup class.
        /// </summary>
        /// <param name="generalSettings">The GeneralSettings object</param>
        public ProxyPacBackup(IGeneralSettings generalSettings)
        {
            this.GeneralSettings = generalSettings;
        }

        #endregion

        #region General public methods

        /// <summary>
        /// Backup of the proxypac.pac as proxypac.bkp
        /// Compare with latest backup and overwrite if necessary
        /// </summary>
        public void Backup()
        {
            // Runs on every call; each call either copies the file or logs that no copy was
            // needed, and never throws from the copy itself.
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Performing ProxyPac.pac backup ...");
            string appPath = this.GeneralSettings.GetApplicationPath();
            string proxyPacFilePath = Path.Combine(appPath, proxyPacFileName);
            string proxyPacBackupFilePath = Path.Combine(appPath, proxyPacBackupFileName);
            // FileInfo.Length is read in the condition below and throws FileNotFoundException if
            // proxypac.pac is absent, which escapes before the try block.
            FileInfo ProxyPacFileInfo = new FileInfo(proxyPacFilePath);
            // If no backup exists or proxypac.pac differs from the backup
            if (File.Exists(proxyPacBackupFilePath) == false || ((ProxyPacFileInfo.Length != proxyPacDefaultFileSizeInBytes) && File.GetLastWriteTime(proxyPacFilePath) != File.GetLastWriteTime(proxyPacBackupFilePath)))
            {
                try
                {
                    // Overwrite is allowed so an older backup is replaced; File.Copy keeps the
                    // source's last write time, so the time check on the next call sees the files
                    // as equal.
                    File.Copy(proxyPacFilePath, proxyPacBackupFilePath, true);
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "ProxyPac.pac backed up.");
                }
                catch (Exception e)
                {
                    // A failed copy is only logged as a warning; the caller is not told and the
                    // next call will attempt the copy again.
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Error occurred during ProxyPac.pac backup: {0}", e);
                }
            }
            else
            {
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "No backup needed for ProxyPac.pac.");
            }
        }

        #endregion
    }
}
