using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace BeldaTia.AutoUpdate
{
    /// <summary>
    /// Zip archives of the updates; an archive name without an extension gets ".zip".
    /// </summary>
    public static class UnZipper
    {
        /// <summary>
        /// Extracts zipFolder\fileName into destinationFolder; files already there are replaced
        /// only when overwrite is set.
        /// </summary>
        public static void UnzipFile(string zipFolder, string destinationFolder, string fileName, bool overwrite)
        {
            Directory.CreateDirectory(destinationFolder);
            using (var archive = ZipFile.OpenRead(Path.Combine(zipFolder, GetArchiveName(fileName))))
            {
                foreach (var entry in archive.Entries)
                {
                    string target = Path.Combine(destinationFolder, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    if (entry.Name.Length > 0 && (overwrite || !File.Exists(target)))
                    {
                        entry.ExtractToFile(target, true);
                    }
                }
            }
        }

        /// <summary>
        /// Extracts folder\fileName (an update package) into the folder it is in, files already
        /// there replaced only when overwrite is set; each archive the package holds is then
        /// extracted into the folder of its name (an engine's files beside its archive).
        /// </summary>
        public static void UnZip(string folder, string fileName, bool overwrite)
        {
            UnzipFile(folder, folder, fileName, overwrite);
            using (var archive = ZipFile.OpenRead(Path.Combine(folder, GetArchiveName(fileName))))
            {
                foreach (var entry in archive.Entries.Where(e => e.FullName.EndsWith(".zip", StringComparison.OrdinalIgnoreCase)))
                {
                    UnzipFile(folder, Path.Combine(folder, Path.GetFileNameWithoutExtension(entry.FullName)), entry.FullName, true);
                }
            }
        }

        /// <summary>
        /// Zips sourceFolder into destinationFolder\archiveName.
        /// </summary>
        public static void ZipIt(string sourceFolder, string destinationFolder, string archiveName)
        {
            string archivePath = Path.Combine(destinationFolder, GetArchiveName(archiveName));
            File.Delete(archivePath);
            ZipFile.CreateFromDirectory(sourceFolder, archivePath);
        }

        private static string GetArchiveName(string fileName)
        {
            return Path.HasExtension(fileName) ? fileName : fileName + ".zip";
        }
    }
}
