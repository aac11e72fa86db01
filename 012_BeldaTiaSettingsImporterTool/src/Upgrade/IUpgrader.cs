using BeldaTia.Upgrade.Common;

namespace BeldaTia.Upgrade.Core
{
    /// <summary>
    /// Reads the settings of one version, from an installation folder or a settings file, and
    /// writes them again with the chosen groups only.
    /// </summary>
    public interface IUpgrader
    {
        void Load(string path);

        /// <summary>
        /// Writes the settings in the format of the next version.
        /// </summary>
        void ConvertAndSaveToFolder(string path, SettingsOptions options);

        void SaveToFolder(string path, SettingsOptions options);

        void SaveToFile(string path, SettingsOptions options);
    }
}
