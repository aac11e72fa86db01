using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BeldaTia.Common.Data;

namespace BeldaTia.Common
{
    /// <summary>
    /// Report History Item
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class HistoryItem
    {
        /// <summary>
        /// Range of the report when it was generated
        /// </summary>
        [DataMember]
        public DateTime GenerationDate { get; set; }
        /// <summary>
        /// Report Range Start Date
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Report Range End Date
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Format in which the report was exported to
        /// </summary>
        [DataMember]
        public ReportRenderFormat Format { get; set; }
        /// <summary> 
        /// The internal path of the report
        /// </summary>
        [DataMember]
        public string FilePath { get; set; }
    }

    /// <summary>
    /// Report History
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReportHistory
    {
        /// <summary>
        /// The report for which the historical data exists
        /// </summary>
        [DataMember]
        public string ReportId { get; set; }

        /// <summary>
        /// The list of scheduler history items
        /// </summary>
        [DataMember]
        public List<HistoryItem> GeneratedReports { get; set; }
    }
}
