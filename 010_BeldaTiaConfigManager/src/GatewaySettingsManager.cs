/*
 * Holds the gateway settings as one shared MEF export and keeps an in-memory copy that mirrors
 * GatewaySettings.xml in the application's Data folder. The constructor loads that file, or writes
 * disabled defaults when it is missing, so the file exists once construction succeeds. GetSettings
 * and UpdateSettings share one lock. An update replaces the cached value and then writes it
 * through the injected serializer.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// With CreationPolicy.Shared the container supplies a single instance, so every importer sees
    /// the same cached settings and lock.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IGatewaySettings))]
    public class GatewaySettingsManager : IGatewaySettings
    {
        private readonly object gatewaySettingsSyncObject = new object();
        private GatewaySettingsData gatewaySettings;

        private ISerializer<GatewaySettingsData> gatewaySettingsSerializer;
        private IFile fileWrapper;
        private string gatewaySettingsFilePath;

        /// <summary>
        /// MEF uses this constructor, which supplies the DataContract serializer; the other
        /// constructor takes any serializer.
        /// </summary>
        [ImportingConstructor]
        public GatewaySettingsManager(IFile fileWrapper, IGeneralSettings generalSettings)
            : this(fileWrapper, generalSettings, new DataContractSerializerUtility<GatewaySettingsData>())
        {
            //No implementation
        }

        public GatewaySettingsManager(IFile fileWrapper, IGeneralSettings generalSettings,
                                      ISerializer<GatewaySettingsData> serializer)
        {
            this.fileWrapper = fileWrapper;
            this.gatewaySettingsSerializer = serializer;
            string appPath = generalSettings.GetApplicationInfo().ApplicationPath;
            this.gatewaySettingsFilePath = Path.Combine(appPath, "Data", "GatewaySettings.xml");

            // When the file is missing, the defaults are cached and saved at once, so later runs
            // load them rather than rebuilding them.
            if (!this.fileWrapper.Exists(this.gatewaySettingsFilePath))
            {
                this.gatewaySettings = new GatewaySettingsData
                                           {
                                               Enabled = false,
                                               IncomingInterface = "",
                                               OutgoingInterface = "",
                                               InterceptorDll = ""
                                           };
                this.SaveGatewaySettings(this.gatewaySettings);
            }
            else
            {
                this.gatewaySettings = this.gatewaySettingsSerializer.Deserialize(this.gatewaySettingsFilePath);
            }
        }

        /// <summary>
        /// Takes no lock itself: the constructor calls it before the instance is shared, and
        /// UpdateSettings calls it while holding the lock.
        /// </summary>
        private void SaveGatewaySettings(GatewaySettingsData gatewaySettings)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Saving Gateway Settings: {0}", gatewaySettings);
            this.gatewaySettingsSerializer.Serialize(gatewaySettings, this.gatewaySettingsFilePath);
        }

        public GatewaySettingsData GetSettings()
        {
            lock (this.gatewaySettingsSyncObject)
            {
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting Gateway Settings: {0}", this.gatewaySettings);
                return this.gatewaySettings;
            }
        }

        public void UpdateSettings(GatewaySettingsData settings)
        {
            lock (this.gatewaySettingsSyncObject)
            {
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting Gateway Settings: {0}", settings);
                // The cached value is replaced before the write, so if serialization throws,
                // GetSettings returns the new settings while the file still holds the old ones.
                this.gatewaySettings = settings;
                this.SaveGatewaySettings(this.gatewaySettings);
            }
        }
    }
}
