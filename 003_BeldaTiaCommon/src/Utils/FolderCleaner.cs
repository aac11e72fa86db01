/*
 * Empties a folder tree on disk, depth first. In each folder the files are deleted first, then
 * every subfolder is emptied and removed, and then the folder itself is removed if that is
 * allowed. The root folder is removed only when shouldDeleteFolder was passed to the constructor,
 * while nested folders are always removed.
 */
using System;
using System.IO;

namespace BeldaTia.Common.Utils
{
    public class FolderCleaner
    {
        private string targetFolder;
        private bool shouldDeleteFolder;

        public FolderCleaner(string targetFolder, bool shouldDeleteFolder = false)
        {
            this.targetFolder = targetFolder;
            this.shouldDeleteFolder = shouldDeleteFolder;
        }

        public void Clean()
        {
            // A target that does not exist is a silent no-op.
            if (Directory.Exists(targetFolder))
            {
                Clean(targetFolder);
            }
        }

        private void Clean(string currentFolder)
        {
            Clean(currentFolder, shouldDeleteFolder);
        }

        private void Clean(string currentFolder, bool shouldDeleteCurrentFolder)
        {
            // Directory.Delete without recursion needs an empty folder, so the contents must go
            // first.
            CleanFilesAndSubFolders(currentFolder);

            DeleteCurrentFolder(currentFolder, shouldDeleteCurrentFolder);
        }

        private void CleanFilesAndSubFolders(string currentFolder)
        {
            ClearFilesFromFolder(currentFolder);
            ClearSubFolders(currentFolder);
        }

        private void DeleteCurrentFolder(string currentFolder, bool shouldDeleteFolder)
        {
            // The parameter hides the field of the same name. For the root, both hold the
            // constructor flag, so the root is deleted only when that flag is set. Subfolders pass
            // true and are always deleted.
            if (!currentFolder.Equals(targetFolder) || this.shouldDeleteFolder)
            {
                if(shouldDeleteFolder)
                {
                    Directory.Delete(currentFolder);
                }
            }
        }

        private void ClearSubFolders(string currentFolder)
        {
            foreach (string folder in Directory.EnumerateDirectories(currentFolder))
            {
                Clean(folder, true);
            }
        }

        private static void ClearFilesFromFolder(string currentFolder)
        {
            foreach (string file in Directory.EnumerateFiles(currentFolder))
            {
                File.Delete(file);
            }
        }
    }
}
