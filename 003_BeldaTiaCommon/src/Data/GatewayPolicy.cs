/*
 * WCF data contracts for a gateway filtering rule: a policy with a protocol, source and
 * destination IP ranges, a destination port range and an action. CategoryMapping links one
 * WebGrade category id to a set of NetStarIds. Only fields marked DataMember are serialized, and
 * all three types share one contract namespace. GatewayPolicyData has a default constructor that
 * fills its range fields and a copy constructor that builds new range objects, so a copy can be
 * edited without touching the source.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;

using System.Runtime.Serialization; 
using System.ServiceModel;
 
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Data
{
	#region PortRange

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class PortRange
    {
		[DataMember]
        public UInt16 Start;

		[DataMember]
        public UInt16 End;

        public PortRange()
        {
        }
    }

	#endregion /PortRange

	#region GatewayPolicyData

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class GatewayPolicyData
    {
        [DataMember]
        public Guid ID;

        [DataMember]
        public bool IsDefault;
        
        [DataMember]
        public bool IsActive;

        [DataMember]
        public string Name;
        
        [DataMember]
        public string Description;
        
        [DataMember]
        public GatewayPolicyProtocolType Protocol;

        [DataMember] 
        public IpAddressRange From;

        [DataMember] 
        public IpAddressRange To;

        [DataMember]
        public PortRange DestinationPort;
        
        [DataMember]
        public GatewayPolicyActionType Action;

        public GatewayPolicyData()
        {
            // DataContractSerializer does not run constructors when it deserializes, so these
            // non-null defaults only hold for instances built in code, not for received ones.
            DestinationPort = new PortRange();

            From = new IpAddressRange
                   {
                       Start = String.Empty,
                       End = String.Empty
                   };

            To = new IpAddressRange
                 {
                     Start = String.Empty,
                     End = String.Empty
                 };
        }

        public GatewayPolicyData(GatewayPolicyData original)
        {
            ID = original.ID;

            IsDefault = original.IsDefault;
            IsActive = original.IsActive;

            Name = original.Name;
            Description = original.Description;

            Protocol = original.Protocol;

            // A null range stays null. Otherwise a new range object is built, so the copy does not
            // share the original's range instances.
            From = original.From == null ? null : new IpAddressRange(original.From);
            To = original.To == null ? null : new IpAddressRange(original.To);

            // PortRange has no copy constructor, so its two bounds are copied field by field.
            DestinationPort = original.DestinationPort == null
                ? null
                : new PortRange { Start = original.DestinationPort.Start, End = original.DestinationPort.End };

            Action = original.Action;
        }
		
		public void SwapIpFilters()
        {
            // To is copied before it is reassigned. Afterwards To refers to the former From object
            // itself, and From refers to a new copy of the former To.
            IpAddressRange temp = new IpAddressRange(To);

            To = From;
            From = temp;
		}
	}

	#endregion /GatewayPolicyData

	#region CategoryMapping

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class CategoryMapping
    { 
        [DataMember]
        public int WebGradeId;

        [DataMember]
        public IEnumerable<int> NetStarIds;

        [DataMember]
        public string WebGradeName;

        public CategoryMapping()
        {
            NetStarIds = new List<int>();
        }

        public CategoryMapping(int webGradeId, IEnumerable<int> netStarIds, string webGradeName)
        {
            WebGradeId = webGradeId;
            // The ids are copied into a new list, so later changes to the caller's sequence are
            // not seen here. A null sequence makes the List constructor throw
            // ArgumentNullException.
            NetStarIds = new List<int>(netStarIds);
            WebGradeName = webGradeName;
        }
    }

	#endregion /CategoryMapping

}
