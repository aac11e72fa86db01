/*
 * Four contract enums give the units and scope of a browsing policy limit: the data unit, what is
 * limited, the period and the time unit.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
   [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BrowsingPolicyDataUnits : int
    {
        [EnumMember]
        KB = 0,
        
        [EnumMember]
        MB = 1,
    }

    /// <summary>
    /// No base type is given, so it defaults to int like the others; Sites is 0 and is also the
    /// default value.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BrowsingPolicyLimitedType
    {
        [EnumMember]
        Sites = 0,
        
        [EnumMember]
        Categories = 1,
    };

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BrowsingPolicyTimePeriod : int
    {
        [EnumMember]
        Day = 0,
        
        [EnumMember]
        Week = 1,
        
        [EnumMember]
        Month = 2,
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BrowsingPolicyTimeUnits : int
    {
        [EnumMember]
        Minutes = 0,
        
        [EnumMember]
        Hours = 1,
    }
}
