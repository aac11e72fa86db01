/*
 * Serializable wrapper around a list of name-value entries of type JITTopEntityData.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class TopInfo
    {
        [DataMember]
        public IList<JITTopEntityData> TopEntities;
    }
}
