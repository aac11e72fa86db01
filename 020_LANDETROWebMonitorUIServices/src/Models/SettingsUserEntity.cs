using System;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// A user, group or IP address entry of a settings list; Value holds the name or the address.
    /// </summary>
    public class SettingsUserEntity
    {
        public UserType EntityType { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// A licensed entity with the time it was last seen.
    /// </summary>
    public class ExtendedSettingsUserEntity : SettingsUserEntity
    {
        public DateTime TimeStamp { get; set; }
    }
}
