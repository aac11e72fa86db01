/*
 * A serializable container for a list of report entries and a version number; the empty
 * constructor only keeps a public parameterless one in place.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common
{
    [Serializable]
    public class ReportsEntries
    {
        public ReportsEntries()
        {
        }

        [DataMember]
        public List<ReportEntry> ReportsList;

        [DataMember]
        public int Version;
    }
}
