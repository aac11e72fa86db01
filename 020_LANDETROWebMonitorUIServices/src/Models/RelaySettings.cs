/*
 * Relay on/off flag together with the relay name and port number.
 */
namespace LANDETRO.WebMonitor.UI.Services.Models
{ 
    public class RelaySettings
    {
        public bool isEnabled { get; set; }

        public string RelayName { get; set; }

        public int RelayPort { get; set; }
    }
}
