/*
 * Serializable wrapper around a list of per-rule statistics records, each a FilterRuleEntityData.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class TopFilterRules
    {
        [DataMember]
        public IList<FilterRuleEntityData> Rules;
    }
}
