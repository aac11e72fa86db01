/*
 * Data holder pairing build and version numbers with counts of outdated and up-to-date agents and
 * a last-request time.
 */
using System;

namespace LANDETRO.WebMonitor.UI.Services.Models
{ 
    public class AgentsInfoFilterItem
    {
        public int Build { get; set; }

        public int Version { get; set; }

        public int NrOfOutdatedAgents { get; set; }

        public int NrOfUpToDateAgents { get; set; }

        public DateTime LastRequest { get; set; }
    }
}
