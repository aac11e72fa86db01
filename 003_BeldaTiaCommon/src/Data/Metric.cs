using System.Runtime.Serialization;

 namespace BeldaTia.Common.Data
 {
     /// <summary>
     /// Members after Hits take implicit sequential values 1 to 5, so inserting one shifts every
     /// later value.
     /// </summary>
     [DataContract(Namespace = "http://www.vendor.example/WebMonitor/Services/")]
     public enum Metric : int
     {
         [EnumMember]
         Hits=0,

         [EnumMember]
         BlockedHits,
         
         [EnumMember]
         Bandwidth,

         [EnumMember]
         Download,
         
         [EnumMember]
         Upload,
         
         [EnumMember]
         SurfTime,
     }
 }
