using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Net.Sockets;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IRelayConfig))]
    [Export(typeof(IRelaySettingsManager))]
    public class RelayConfig : IRelayConfig, IRelaySettingsManager
    {
        private const int RelayConnectTimeout = 10000;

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

        /// <summary>
        /// Connects to the relay's name and port, saved or not. A relay that refuses the
        /// connection or does not accept it in time makes the check throw, so the caller gets the
        /// failure as a fault; a connected relay gives a status.
        /// </summary>
        public RelayStatus CheckConnectivity(RelaySettings relaySettings)
        {
            using (TcpClient client = new TcpClient())
            {
                IAsyncResult connect = client.BeginConnect(relaySettings.RelayName, relaySettings.RelayPort, null, null);
                if (!connect.AsyncWaitHandle.WaitOne(RelayConnectTimeout))
                {
                    throw new TimeoutException(string.Format("Relay {0}:{1} did not accept a connection in time", relaySettings.RelayName, relaySettings.RelayPort));
                }

                client.EndConnect(connect);
            }

            return new RelayStatus();
        }

        /// <summary>
        /// The status of the saved settings: an enabled relay is checked as CheckConnectivity
        /// does; a disabled one has nothing to reach.
        /// </summary>
        public RelayStatus GetRelayStatus()
        {
            var settings = this.GetRelaySettings();
            return settings.RelayIsEnabled ? this.CheckConnectivity(settings) : new RelayStatus();
        }
    }
}
