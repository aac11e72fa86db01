/*
 * Installs an extension update. Clean empties the extension root folder. Deploy copies the update
 * folder named updateName under updateLocation into that root, then copies the update's revision
 * file to versionFileName.
 */
using System.IO;
using BeldaTia.Common.Utils;

namespace BeldaTia.ExtensionsController
{
    class ExtensionUpdateDeployer
    {
        FolderCleaner cleaner;
        FolderCloner cloner;

        string versionFileName;
        string updateLocation;
        string extensionRootFolder;
        string updateName;

        public ExtensionUpdateDeployer(string updateLocation, string updateName, string extensionRootFolder, string versionFileName)
        {
            cleaner = new FolderCleaner(extensionRootFolder, false);
            cloner = new FolderCloner(Path.Combine(updateLocation, updateName), extensionRootFolder);

            this.versionFileName = versionFileName;
            this.updateLocation = updateLocation;
            this.updateName = updateName;
            this.extensionRootFolder = extensionRootFolder;
        }

        public void Clean()
        {
            cleaner.Clean();
        }

        public void Deploy()
        {
            cloner.Clone(false);
            DeployVersionFile();
        }

        void DeployVersionFile()
        {
            // File.Copy without overwrite throws IOException if versionFileName already exists, so
            // that file must be absent before Deploy.
            File.Copy(GetUpdateVersionFile(updateLocation, updateName), versionFileName);
        }

        string GetUpdateVersionFile(string updateLocation, string updateName)
        {
            // For updateName av this gives av_current_revision.txt directly inside updateLocation,
            // beside the update folder rather than within it.
            return Path.Combine(updateLocation, string.Format("{0}_current_revision.txt", updateName));
        }

    }

}
