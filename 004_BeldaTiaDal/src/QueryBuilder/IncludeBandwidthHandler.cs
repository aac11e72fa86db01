/*
 * Narrows a Select to rows with traffic in one direction, according to a BandwidthConstraints
 * value.
 */
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    // Processes BandwidthConstraints filter.
    public class IncludeBandwidthHandler : IIncludeIds
    {
        BandwidthConstraints bandwidthCosntraints;
        ITableSelector tableSelector;

        public IncludeBandwidthHandler(BandwidthConstraints bandwidthConstraints, ITableSelector tableSelector)
        {
            this.bandwidthCosntraints = bandwidthConstraints;
            this.tableSelector = tableSelector;
        }

        public void IncludeIds(Select select, bool acceptNulls = false, DbCommand command = null)
        {
            // WithDownloadsOnly ANDs in download > 0, and WithUploadsOnly ANDs in upload > 0. Any
            // other value leaves the select unchanged, so rows with zero traffic in both
            // directions are kept.
            if (bandwidthCosntraints == BandwidthConstraints.WithDownloadsOnly)
            {
                select.And(tableSelector.GetDownloadColumnName()).IsGreaterThan(0);
            }
            else if (bandwidthCosntraints == BandwidthConstraints.WithUploadsOnly)
            {
                select.And(tableSelector.GetUploadColumnName()).IsGreaterThan(0);
            }
        }
    }
}
