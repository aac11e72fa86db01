namespace BeldaTia.ConfigManager
{
    using System.ComponentModel.Composition;
    using System.IO;
    using BeldaTia.Common.Data;
    using BeldaTia.Common.Interfaces;
    using BeldaTia.Common.Utils;

    /// <summary>
    /// A proxy that uses our classes for data serialization.
    /// </summary>
    internal class SecuritySettingsSerializer : ISecurityEngineSettingsSerializer
    {
        private readonly string securitySettingsFilePath;
        private readonly ISerializer<SecurityEnginesSettings> serializer;

        public SecuritySettingsSerializer(IGeneralSettings generalSettings)
        {
            // The settings file lives under the application data path, not in the Data folder used
            // by the rule files.
            this.securitySettingsFilePath = Path.Combine(generalSettings.GetApplicationDataPath(), "SecurityEnginesSettings.xml");
            this.serializer = new DataContractSerializerUtility<SecurityEnginesSettings>();
        }

        /// <summary>
        /// Reads the security engine settings from the underlying data source.
        /// </summary>
        /// <returns>
        /// The security engine settings.
        /// </returns>
        public SecurityEnginesSettings GetSecurityEngineSettings()
        {
            // Nothing is cached: every call reads the file again, and every set writes the whole
            // settings object back over it.
            return this.serializer.Deserialize(securitySettingsFilePath);
        }

        /// <summary>
        /// Writes the provided security engine settings to the underlying data source.
        /// </summary>
        public void SetSecurityEngineSettings(SecurityEnginesSettings settings)
        {
            this.serializer.Serialize(settings, securitySettingsFilePath);
        }
    }
}
