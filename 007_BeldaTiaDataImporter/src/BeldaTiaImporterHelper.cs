/*
 * Turns an ACTIVITYLOGS_ table name into the date in its suffix and returns DateTime.MinValue for
 * any name that does not fit.
 */
using System;
using System.Diagnostics;
using System.Linq;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.DataImporter
{
    public class BeldaTiaImporterHelper
    {
        static public DateTime GetDateFromTableName(string tableName)
        {
            DateTime tableDate = DateTime.MinValue;

            if (!tableName.StartsWith("ACTIVITYLOGS_", StringComparison.InvariantCultureIgnoreCase))
            {
                return tableDate;
            }

            // 13 is the length of the prefix, which was compared ignoring case.
            tableName = tableName.Substring(13);

            string[] dateParts = tableName.Split('-');

            // Needs exactly year, month and day parts. A part that fails to parse or is out of
            // range is logged, and MinValue is returned.
            if (dateParts.Length != 3)
            {
                return tableDate;
            }

            try
            {
                tableDate = new DateTime(int.Parse(dateParts[0]), int.Parse(dateParts[1]), int.Parse(dateParts[2]));
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to get date from table name: {0}", ex);
            }

            return tableDate;
        }        
    }
}
