namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// An engine's update settings and status. AutoUpdateService fills EngineSettings and sets
    /// UpdateStatus to an UpdateStatus; AutoUpdateSettingsService fills the flat settings and the
    /// status strings, UpdateStatus being the engine's update status text.
    /// </summary>
    public class EngineData
    {
        public EngineType EngineType { get; set; }

        public EngineSettings EngineSettings { get; set; }

        public object UpdateStatus { get; set; }

        public bool Enabled { get; set; }

        public int CheckInterval { get; set; }

        public bool NotifySuccessfullUpdates { get; set; }

        public string GeneralStatus { get; set; }

        public string LicenseStatus { get; set; }
    }
}
