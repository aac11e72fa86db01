/*
 * Supplies the user-agent settings for the download window, reading DownloadWindowSettings.xml
 * from the application data path again on every call.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Shared creation means the composition container gives all importers one instance, so the
    /// path is computed once.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IDownloadWindowSettings))]
    public class DownloadWindowSettings : IDownloadWindowSettings
    {
        private string path;

        [ImportingConstructor]
        public DownloadWindowSettings(IGeneralSettings generalSettings)
        {
            path = Path.Combine(generalSettings.GetApplicationDataPath(), "DownloadWindowSettings.xml");
        }
        public UserAgentsSettings GetDownloadWindowSettings()
        {
            var serializer = new DataContractSerializerUtility<UserAgentsSettings>();
            // When deserialization yields null, a fallback of version 1 with two agents is
            // returned, but it is not written back to the file.
            UserAgentsSettings res = serializer.Deserialize(path) ?? new UserAgentsSettings()
            {
                Version = 1,
                UserAgents = new List<string>
                {
                    "Mozilla",
                    "Opera"
                }
            };
            return res;
        }
    }
}
