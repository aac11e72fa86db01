/*
 * Internal holder for one engine's update layout: the local download and source folders, version
 * and revision file names, the diff file name format, the update name, and the server path to
 * post. The builders in AutoUpdateDownloadSettings fill it, and GetDownloadSettings copies its
 * values into DownloadParameters.
 */
using System.ComponentModel.Composition;
using System.Security.Cryptography;
using BeldaTia.AutoUpdate.Properties;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.AutoUpdate
{
    internal class UpdateFileNames
    {
        public string DiffUpdateFilenameFormat { get; set; }
        public string DownloadFolder { get; set; }
        public string SourceFolder { get; set; }

        public string PostDataPath { get; set; }
        public string VersionFileName { get; set; }
        public string RevisionFileName { get; set; }
        public string UpdateName { get; set; }
    }
}
