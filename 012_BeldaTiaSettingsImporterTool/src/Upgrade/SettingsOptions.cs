using System;

namespace BeldaTia.Upgrade.Common
{
    /// <summary>
    /// The groups of settings an upgrade carries over; the engine also names this type
    /// UpgradeOptions.
    /// </summary>
    [Flags]
    public enum SettingsOptions
    {
        None = 0,
        Reports = 1,
        Authorizations = 2,
        AutoUpdates = 4,
        Database = 8,
        Notifications = 16,
        SearchEngine = 32,
        RemoteFiltering = 64,
        PolicyGeneral = 128,
        ProxyGeneral = 256,
        ProxyHttps = 512,
        ProxyCache = 1024,
        ProxyConfig = 2048,
        BypassLocalTraffic = 4096,
        BypassTunelling = 8192,
        AccessConfiguration = 16384,
        AgentListener = 32768,
        AgentInfo = 65536,
        Licensing = 131072,
        ProxySetup = ProxyGeneral | ProxyHttps | ProxyCache | ProxyConfig | BypassLocalTraffic | BypassTunelling,
        /// <summary>
        /// Every group but the reports.
        /// </summary>
        AllSetup = AllSettings & ~Reports,
        AllSettings = 262143
    }
}
