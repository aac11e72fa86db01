/*
 * Result shapes for web-traffic queries: RequestData describes one logged request in full, while
 * the other contracts carry aggregates such as alert counts per type, totals, dated trend points,
 * per-user values and per-entity distributions. Several of them key their numbers by
 * WebInsightsResultType in a dictionary, so one object holds one value for each result type. None
 * of these members sets an Order, so each contract writes its members alphabetically.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class RequestData
    {
        [DataMember]
        public String URL;

        [DataMember]
        public BandwidthData Bandwidth;

        [DataMember]
        public DateTime StartTime;

        [DataMember]
        public DateTime EndTime;

        /// <summary>
        /// User, Policy, AppCategory, Application, Protocol, ClientIP and Computer all use
        /// EntityInfo rather than plain strings.
        /// </summary>
        [DataMember] 
        public EntityInfo User;

        [DataMember] 
        public ActionType Action;

        [DataMember] 
        public EntityInfo Policy;

        [DataMember] 
        public PolicyType PolicyType;

        [DataMember]
        public SecurityType BasicPolicyType;

        [DataMember]
        public Int32 ReputationIndex;

        [DataMember]
        public String MimeType;

        /// <summary>
        /// CategoryList is one string, not a collection.
        /// </summary>
        [DataMember]
        public String CategoryList;

        [DataMember]
        public String FullUrl;

        [DataMember]
        public EntityInfo AppCategory;
        
        [DataMember] 
        public EntityInfo Application;

        [DataMember]
        public String Metadata;

        [DataMember] 
        public EntityInfo Protocol;

        [DataMember] 
        public EntityInfo ClientIP;

        [DataMember] 
        public EntityInfo Computer;

        [DataMember]
        public String WebsiteOrApplicationName;
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class AlertsEntityInfo
    {
        [DataMember]
        public AlertType Type;

        [DataMember]
        public long Count;
    }

    /// <summary>
    /// The two lower counters are each named for two alternatives, and nothing in the contract
    /// records which one applies.
    /// </summary>
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class WebInsigthsResult
    {
        [DataMember]
        public long Total;

        [DataMember]
        public long WebsitesOrMalicious;

        [DataMember]
        public long ApplicationsOrInfected;
    }

    /// <summary>
    /// One point of a trend series: a date key and a value for each result type, shaped like a
    /// KeyValuePair.
    /// </summary>
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class WebInsightsTrendData
    {
        [DataMember]
        public DateTime Key;

        /// <summary>
        /// DataContractSerializer writes a dictionary as a list of key and value entries, so each
        /// enum key appears once.
        /// </summary>
        [DataMember]
        public Dictionary<WebInsightsResultType, long> Value;
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class TopUserResultData
    {
        [DataMember]
        public long ID;

        [DataMember]
        public String Username;

        [DataMember]
        public Dictionary<WebInsightsResultType, long> Values;
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class UnproductiveCategoryData
    {
        [DataMember]
        public long ID;

        [DataMember]
        public String Name;

        [DataMember]
        public long Value;
    }

    /// <summary>
    /// TotalValue sits next to the per-category values, and no code here computes it or checks it
    /// against Categories.
    /// </summary>
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class UnproductiveUserResultData
    {
        [DataMember]
        public long ID;

        [DataMember]
        public String Username;

        [DataMember]
        public long TotalValue;

        [DataMember]
        public List<UnproductiveCategoryData> Categories;
    }

    /// <summary>
    /// Each entry pairs an entity name and a category with the number of users and hits it had.
    /// </summary>
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class EntityDistributionData
    {
        [DataMember]
        public string EntityName;

        [DataMember]
        public long UsersCount;

        [DataMember]
        public long HitsCount;

        [DataMember]
        public string Category;
    }
}
