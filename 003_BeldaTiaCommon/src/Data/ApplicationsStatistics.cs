/*
 * Plain classes shaped for XmlSerializer: one statistics record per vendor and device type, with
 * start and end times kept as strings, a byte count per application, and the list of configured
 * applications.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BeldaTia.Common.Data
{
    public class ApplicationsStatistics
    {      
        public String VendorId { get; set; }
        public String DeviceType { get; set; }
        public String StartTime { get; set; }
        public String EndTime { get; set; }

        /// <summary>
        /// Each list entry is written as an element named App that holds ID and Bytes.
        /// </summary>
        [XmlArrayItem("App")]
        public List<ApplicationData> ApplicationsData { get; set; }

        [XmlArrayItem("AppsConfigured")]
        public List<String> ApplicationsConfigured { get; set; }
    }

    public class ApplicationData
    {
        public String ID { get; set; }
        public long Bytes { get; set; }
    }
}
