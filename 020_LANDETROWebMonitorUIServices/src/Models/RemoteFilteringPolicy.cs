/*
 * Adds a reputation-filter flag with an integer index, plus category subtypes, to the advanced
 * policy.
 */
using System.Collections.Generic;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    public class RemoteFilteringPolicy : AdvancedInternetPolicy
    {
        public bool FilterOnReputation { get; set; }
        public int FilterOnReputationIndex { get; set; }
        public IList<CategorySubType> CategorySubTypes { get; set; }
    }
}
