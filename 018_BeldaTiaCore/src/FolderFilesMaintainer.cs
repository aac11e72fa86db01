/*
 * Removes aged files from the configured scanning directory on a schedule.
 * ConfigureRegularMaintainance registers PerformMaintenance to fire 20 minutes later. Each run
 * deletes files written more than two hours ago and last accessed more than ten minutes ago, then
 * updates the same task to repeat every two hours. Erase deletes one named file from the same
 * folder on demand.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using System.Diagnostics;

namespace BeldaTia.Core
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IFolderFilesMaintainer))]
    public class FolderFilesMaintainer: IFolderFilesMaintainer
    {
        /// <summary>
        /// Read once in the constructor, so a later change to the scanning directory setting is not
        /// seen here.
        /// </summary>
        private string folderPath;
        private IScheduler scheduler;

        /// <summary>
        /// Serves twice: as the minimum age since last write and as the repeat interval set after
        /// each run.
        /// </summary>
        private readonly TimeSpan timeSinceDownloaded = TimeSpan.FromHours(2);
        private readonly TimeSpan timeSinceLastRead = TimeSpan.FromMinutes(10);

        private readonly TimeSpan timeForInitialTrigger = TimeSpan.FromMinutes(20);

        [ImportingConstructor]
        public FolderFilesMaintainer(IScheduler scheduler, IGeneralSettings generalSettings)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "FolderFilesMaintainer initialized");
            this.folderPath = generalSettings.GetFileScanningDirectory();
            this.scheduler = scheduler;
        }

        public void ConfigureRegularMaintainance()
        {
            CustomTimeTrigger timer = new CustomTimeTrigger();
            timer.RunAt = DateTime.Now.Add(timeForInitialTrigger);
            scheduler.AddTask(timer, PerformMaintenance, null);        
        }

        private void PerformMaintenance(int taskId, object state)
        {
            try
            {
                // Lists only the top level of the folder. The filters short-circuit, so a file
                // written 3 hours ago but read 5 minutes ago is kept.
                var filesToErase = Directory.EnumerateFiles(folderPath)
                    .Where(file => FileDownloadedElapsed(file))
                    .Where(file => FileLastReadElapsed(file));
                foreach (var file in filesToErase)
                {
                    // Per-file failures are logged inside EraseWithFullPath, so one locked file
                    // does not stop the loop.
                    EraseWithFullPath(file);
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to perform maintenance of scanned files {0}", ex);
            }
            finally
            {
                // Runs even when listing the folder throws, so the task keeps recurring after a
                // failed pass.
                CustomTimeTrigger timer = new CustomTimeTrigger();
                timer.RunEvery = timeSinceDownloaded;
                scheduler.UpdateTask(taskId, timer, null, null);        
            }
        }


        private bool FileDownloadedElapsed(string file)
        {
            return DateTime.Now - File.GetLastWriteTime(file) > timeSinceDownloaded;
        }

        private bool FileLastReadElapsed(string file)
        {
            return DateTime.Now - File.GetLastAccessTime(file) > timeSinceLastRead;
        }


        public void Erase(string file)
        {
            // Exceptions reach the caller here. If file is rooted, Path.Combine returns it
            // unchanged and folderPath is ignored.
            File.Delete(Path.Combine(folderPath, file));
        }


        private void EraseWithFullPath(string fullPathFile)
        {
            try
            {
                File.Delete(fullPathFile);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "Failed to delete scanned file {0}: {1}", fullPathFile, ex);    
            }
        }
    }
}
