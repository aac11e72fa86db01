/*
 * Extends InternetPolicy with a schedule string and lists of included and excluded sites.
 */
using System.Collections.Generic;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    public class AdvancedInternetPolicy : InternetPolicy
    {
        public string Schedule { get; set; }
        public IEnumerable<string> IncludedSites { get; set; }
        public IEnumerable<string> ExcludedSites { get; set; }
    }
}
