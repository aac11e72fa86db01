/*
 * Describes how to launch one extension process: its folder, extension name, executable name and a
 * single argument, the channel id.
 */
using System.Collections.Generic;
using System.IO;

namespace BeldaTia.ExtensionsController
{
    public class ExtensionFileInfo : IExtensionInformation
    {
        string path;
        string channelId;
        string extensionName;
        string executableName;

        public string InstancePath
        {
            get { return path; }
        }

        public string ExtensionName
        {
            get { return extensionName; }
        }

        public string ExecutableFileName
        {
            get { return executableName; }
        }

        public IEnumerable<string> GetExtensionArguments()
        {
            return new List<string>() { channelId };
        }

        public ExtensionFileInfo(string currentInstancePath, string channelId, string extensionName, string executableName)
        {
            // GetDirectoryName keeps the parent, so C:\App\BD1 is stored as C:\App. With a
            // trailing separator, as in C:\App\BD1\, BD1 is kept.
            this.path = Path.GetDirectoryName(currentInstancePath);
            this.channelId = channelId;
            this.extensionName = extensionName;
            this.executableName = executableName;
        }
    }
}
