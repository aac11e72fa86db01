using System.ComponentModel.Composition;
using System.IO;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IRelayConfig))]
    public class RelayConfig : IRelayConfig
    {
        private IGeneralSettings generalSettings;
        private ISerializer<RelaySettings> settingsSerializer;
        /// <summary>
        /// Unlike the gateway settings, nothing is cached or created here; each read loads the
        /// file, so it must already exist.
        /// </summary>
        private string relaySettingsFilePath;
        private object lockObject = new object();

        [ImportingConstructor]
        public RelayConfig(IGeneralSettings generalSettings)
        {
            this.generalSettings = generalSettings;
            this.settingsSerializer = new DataContractSerializerUtility<RelaySettings>();
            var appPath = generalSettings.GetApplicationInfo().ApplicationPath;
            this.relaySettingsFilePath = Path.Combine(appPath, "Data", "RelaySettings.xml");
        }

        public RelaySettings GetRelaySettings()
        {
            // The lock makes a read wait for any write in progress, so a half-written file is
            // never read.
            lock (lockObject)
            {
                var settings = this.settingsSerializer.Deserialize(this.relaySettingsFilePath);
                return settings;
            }
        }

        public void SetRelaySettings(RelaySettings relaySettings)
        {
            lock (lockObject)
            {
                this.settingsSerializer.Serialize(relaySettings, this.relaySettingsFilePath);
            }
        }
    }
}
