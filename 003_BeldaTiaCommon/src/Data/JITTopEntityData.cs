/*
 * Serializable name-value pair, used as the item type of TopInfo's TopEntities list.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class JITTopEntityData
    {
        [DataMember]
        public string Name;

        [DataMember]
        public long Value;
    }
}
