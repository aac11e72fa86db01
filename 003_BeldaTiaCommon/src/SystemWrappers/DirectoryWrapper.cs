namespace BeldaTia.Common.SystemWrappers
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.IO;

    using BeldaTia.Common.Interfaces;

    /// <summary>
    /// Pass-through to System.IO.Directory, exported under IDirectory through MEF. Arguments are
    /// forwarded unchanged, so exceptions are exactly those Directory raises.
    /// </summary>
    [Export(typeof(IDirectory))]
    public class DirectoryWrapper : IDirectory
    {
        /// <summary>
        /// This method is a simple wrapper for the Directory.EnumerateFiles method
        /// </summary>
        /// <param name="path">
        /// The path in which to search for the files
        /// </param>
        /// <param name="searchPattern">
        /// The search pattern
        /// </param>
        /// <param name="searchOption">
        /// The search option to use
        /// </param>
        /// <returns>
        /// The list of files in the folder
        /// </returns>
        public IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption)
        {
            // The result is lazy: files are found while the caller iterates, not when this method
            // returns.
            return Directory.EnumerateFiles(path, searchPattern, searchOption);
        }

        /// <summary>
        /// This method is a simple wrapper for the Directory.Exists method
        /// </summary>
        /// <param name="path">
        /// The path to check for its existence
        /// </param>
        /// <returns>
        /// Whether the argument path exists or not
        /// </returns>
        public bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// This method is a simple wrapper for the Directory.CreateDirectory method
        /// </summary>
        /// <param name="path">
        /// The path for which to create a directory
        /// </param>
        /// <returns>
        /// The directoryInfo of the new directory, or of the existing directory
        /// if the path already exists
        /// </returns>
        public DirectoryInfo CreateDirectory(string path)
        {
            // An existing directory is not an error; its DirectoryInfo is returned.
            return Directory.CreateDirectory(path);
        }
    }
}
