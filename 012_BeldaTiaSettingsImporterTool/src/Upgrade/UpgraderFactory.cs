/*
 * Creates the upgrader for a version, or none for NotAvailable, and steps a version to the next
 * enum value, stopping at Last so repeated steps never pass V11.
 */
using BeldaTia.Upgrade.Common;

namespace BeldaTia.Upgrade.Core
{
    public static class UpgraderFactory
    {
        /// <summary>
        /// Null for NotAvailable, which no upgrader reads.
        /// </summary>
        public static IUpgrader GetUpgraderInstance(SettingsVersion version)
        {
            if (version == SettingsVersion.NotAvailable)
            {
                return null;
            }
            return new SettingsUpgrader(version);
        }

        public static SettingsVersion GetNextVersion(SettingsVersion version)
        {
            return version < SettingsVersion.Last ? version + 1 : SettingsVersion.Last;
        }
    }
}
