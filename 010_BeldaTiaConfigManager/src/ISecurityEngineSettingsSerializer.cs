namespace BeldaTia.ConfigManager
{
    using BeldaTia.Common.Data;

    /// <summary>
    /// Engine settings are read and written as one object, with no partial update.
    /// </summary>
    public interface ISecurityEngineSettingsSerializer
    {
        /// <summary>
        /// Gets the security engine settings.
        /// </summary>
        SecurityEnginesSettings GetSecurityEngineSettings();

        /// <summary>
        /// Sets the security engine settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        void SetSecurityEngineSettings(SecurityEnginesSettings settings);

    }
}
