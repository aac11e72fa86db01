/*
 * Contract enum of measured quantities, numbered 0 to 13 by declaration order after Hits = 0, plus
 * many aliases that point at those numbers for other readers.
 */
using System.Runtime.Serialization;

 namespace BeldaTia.Common.Data
 {
     [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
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

         [EnumMember]
         AvailabilityRate,

         [EnumMember]
         MeanConnectionTime,

         [EnumMember]
         MeanResponseTime,

         [EnumMember]
         MeanDownloadTime,

         [EnumMember]
         MeanSessionLength,

         [EnumMember]
         ResponseCount,

         /// <summary>
         /// None is 12, not 0, so a default Metric is Hits; code that wants no metric has to set
         /// None explicitly.
         /// </summary>
         [EnumMember]
         None,

         /// <summary>
         /// Volume, 13, is last; adding a member before it renumbers Volume, and a new member after
         /// it takes 14.
         /// </summary>
         [EnumMember]
         Volume,
         // Names read by the DAL; not on the wire.
         HITS = Hits,
         RequestsCount = Hits,
         Activities = Hits,
         BYTES = BlockedHits,
         All = Bandwidth,
         Downloaded = Download,
         DownloadBytes = Download,
         BandwidthReceived = Download,
         Infected = Download,
         Uploaded = Upload,
         UploadBytes = Upload,
         BandwidthSent = Upload,
         Mature = Upload,
         /// <summary>
         /// TimeOnline is the only alias of SurfTime, 5.
         /// </summary>
         TimeOnline = SurfTime,
         // Names read by the call-home telemetry.
         HitsCount = Hits,
         BlockedHitsCount = BlockedHits,
         DownloadBandwidth = Download,
         UploadBandwidth = Upload,
         // Names read by the Reporter.
         Requests = Hits,
         BandwidthBoth = Bandwidth,
         BandwidthDown = Download,
         BandwidthUp = Upload,
     }
 }
