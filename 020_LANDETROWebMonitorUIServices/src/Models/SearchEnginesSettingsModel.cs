/*
 * Search-engine flags plus a sequence of excluded entities; ExcludedEntities stays null unless it
 * is assigned.
 */
using System.Collections.Generic;

namespace LANDETRO.WebMonitor.UI.Services.Models
{ 
    public class SearchEnginesSettingsModel
    {
        public bool IsSafeSearchEnabled { get; set; }

        public bool IsSearchMonitorEnabled { get; set; }

        public bool IsGoogleHttpsRedirectEnabled { get; set; }

        public IEnumerable<SettingsUserEntity> ExcludedEntities { get; set; } 
    }
}
