/*
 * Holds everything one download needs: connection details, the data posted to the server, local
 * folder and file names, the diff file name format and the update name, as filled in by
 * AutoUpdateDownloadSettings.
 */
namespace BeldaTia.AutoUpdate
{
    public class DownloadParameters
    {
        public ConnectionParameters ConnectionParameters { get; set; }

        public PostData PostData { get; set; }

        public string DownloadFolder { get; set; }

        public string VersionFilename { get; set; }

        public string RevisionFilename { get; set; }

        public string DiffFilenameFormat { get; set; }

        public string SourceFolder { get; set; }

        public string UpdateName { get; set; }
    }
}
