/*
 * Copies a folder tree from an origin path to a destination path, optionally emptying the
 * destination first with FolderCleaner. The copy is recursive and depth first: each folder's files
 * are copied, then each subfolder is created under the destination by name and cloned the same
 * way. Any exception is logged to Log.Trace as a warning and then rethrown to the caller.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace BeldaTia.Common.Utils
{
    public class FolderCloner
    {
        private string originFolder;
        private string destinationFolder;

        public FolderCloner(string originFolder, string destinationFolder)
        {
            this.originFolder = originFolder;
            this.destinationFolder = destinationFolder;
        }

        public void Clone(bool shouldCleanDestination)
        {
            try
            {
                // Cleaning runs before CreateDirectory, which does nothing when the folder already
                // exists.
                CleanDestination(shouldCleanDestination);
                Directory.CreateDirectory(destinationFolder);
                Clone(originFolder, destinationFolder);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "exception {0} occurred while cloning {1} to {2}", ex,
                    originFolder, destinationFolder);
                // throw without an operand keeps the original stack trace.
                throw;
            }
        }

        private void Clone(string currentOriginFolder, string currentDestinationFolder)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "cloning origin folder: {0} to destination folder: {1}", 
                currentOriginFolder, currentDestinationFolder);
            CloneFiles(currentOriginFolder, currentDestinationFolder);
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "finished cloning files from: {0} to: {1} start cloning subfolders", 
                currentOriginFolder, currentDestinationFolder);
            CloneSubFolders(currentOriginFolder, currentDestinationFolder);
        }

        private void CloneSubFolders(string currentOriginFolder, string currentDestinationFolder)
        {
            foreach (string folder in Directory.EnumerateDirectories(currentOriginFolder))
            {
                // The new destination is named after the last segment of the source subfolder's
                // path.
                string newDestination = Path.Combine(currentDestinationFolder, new DirectoryInfo(folder).Name);
                if (!Directory.Exists(newDestination))
                {
                    Directory.CreateDirectory(newDestination);
                }
                Clone(folder, newDestination);
            }
        }

        private static void CloneFiles(string currentOriginFolder, string currentDestinationFolder)
        {
            foreach (string file in Directory.EnumerateFiles(currentOriginFolder))
            {
                // This File.Copy overload does not overwrite, so a file already present at the
                // destination raises IOException. Cloning without cleaning therefore fails when
                // files already exist.
                File.Copy(file, Path.Combine(currentDestinationFolder, Path.GetFileName(file)));
            }
        }

        private void CleanDestination(bool shouldCleanDestination)
        {
            if (shouldCleanDestination)
            {
                // The cleaner is built with its default flag, so the destination's contents are
                // removed but the folder itself stays.
                FolderCleaner cleaner = new FolderCleaner(destinationFolder);
                cleaner.Clean();
            }
        }
    }
}
