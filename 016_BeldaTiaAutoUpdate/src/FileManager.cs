using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace BeldaTia.AutoUpdate
{
    public static class FileManager
    {
        /// <summary>		
        /// Copy the files in the source directory to a destination directory. 		
        /// </summary> 		
        /// <param name="sourceFolder">The source directory.</param> 		
        /// <param name="destinationFolder">The destination directory.</param>
        public static void CopyAllFiles(string sourceFolder, string destinationFolder)
        {
            // A missing source folder throws from GetFiles, after the destination may already have
            // been created.
            DirectoryInfo source = new DirectoryInfo(sourceFolder);

            // The destination is created before copying so that Path.Combine targets exist. Each
            // recursion level creates its own subfolder.
            if (!Directory.Exists(destinationFolder))
            {
                Directory.CreateDirectory(destinationFolder);
            }

            List<FileInfo> files = source.GetFiles().ToList<FileInfo>();
            foreach (FileInfo fileInfo in files)
            {
                // Existing files with the same name are overwritten. Files already in the
                // destination that are not in the source are kept.
                File.Copy(fileInfo.FullName, Path.Combine(destinationFolder, fileInfo.Name), true);
            }

            List<DirectoryInfo> subDirs = source.GetDirectories().ToList<DirectoryInfo>();
            foreach (DirectoryInfo subDir in subDirs)
            {
                string destDir = Path.Combine(destinationFolder, subDir.Name);
                CopyAllFiles(subDir.FullName, destDir);
            }
        }

        /// <summary>
        /// Deletes files and sub-directories from a given directory.
        /// </summary>
        /// <param name="folderPath">The directory whose files and sub-directories will be deleted.</param>
        public static void DeleteAllFiles(string folderPath)
        {
            DirectoryInfo dir = new DirectoryInfo(folderPath);
            List<FileInfo> fileInfos = dir.GetFiles().ToList<FileInfo>();

            foreach (FileInfo fileInfo in fileInfos)
            {
                fileInfo.Delete();
            }

            var subDirs = dir.GetDirectories().ToList<DirectoryInfo>();
            foreach (DirectoryInfo subDir in subDirs)
            {
                subDir.Delete(true);
            }
        }

        /// <summary>
        /// Deletes each of the specified files.
        /// </summary>
        /// <param name="files">Files to be deleted.</param>
        public static void DeleteFiles(IEnumerable<string> files)
        {
            foreach (var file in files)
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Deletes each if the specified directories.
        /// </summary>
        /// <param name="dirs">Directories to be deleted.</param>
        public static void DeleteDirectories(IEnumerable<string> dirs)
        {
            foreach (var dir in dirs)
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The folder always ends up empty. Any existing folder is removed with its contents first.
        /// </summary>
        public static void CreateDirectory(string dirPath)
        {
            if (Directory.Exists(dirPath)) //when reset the download status, the files should be deleted
            {
                Directory.Delete(dirPath, true);
            }
            Directory.CreateDirectory(dirPath);
        }


		/// <summary>
		/// Any existing destination is deleted first, because Directory.Move fails when the target
		/// exists. Directory.Move also cannot cross volumes.
		/// </summary>
		public static void MoveDirectory(string srcPath, string dstPath)
		{
			if (Directory.Exists(dstPath))
			{
				Directory.Delete(dstPath, true);
			}

			Directory.Move(srcPath, dstPath);
		}

		public static void CopyFile(string srcPath, string dstPath)
		{
			File.Copy(srcPath, dstPath, true);
		}

		/// <summary>
		/// MD5Base64 is the Base64 text of the 16-byte digest, which is 24 characters ending in
		/// "==". The comparison ignores case. A missing file throws to the caller.
		/// </summary>
		public static bool CheckMD5(string MD5Base64, string file)
		{
			MD5 md5 = new MD5CryptoServiceProvider();

			FileStream fileStream = new FileStream(file, FileMode.Open);
			byte[] hashBytes = md5.ComputeHash(fileStream);
			fileStream.Close();

			return String.Compare(MD5Base64, Convert.ToBase64String(hashBytes), true) == 0;
		}
    } 
}
