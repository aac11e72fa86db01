/*
 * Serializable licensing limits made up of a user count, an unlimited flag and a per-engine
 * enabled map keyed by EngineType.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class LicensingLimitations
    {
        [DataMember]
        public int UsersCount;

        [DataMember]
        public bool IsUnlimited;

        [DataMember]
        public Dictionary<EngineType, bool> EnginesState;
    }
}
