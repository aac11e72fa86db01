/*
 * Restricts a query to rows with no traffic in one direction by requiring the download or upload
 * column, as named by the table selector, to equal zero.
 */
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class ExcludeBandwidthHandler : IExcludeIds
    {
        private BandwidthConstraints bandwidthConstraints;
        private ITableSelector tableSelector;

        public ExcludeBandwidthHandler(BandwidthConstraints bandwidthConstraints, ITableSelector tableSelector)
        {
            this.bandwidthConstraints = bandwidthConstraints;
            this.tableSelector = tableSelector;
        }

        #region IExcludeIds Members

        public void ExcludeIds(Select select, DbCommand command = null)
        {
            // Only Download and Upload add a condition; any other value, such as Both, leaves the
            // query unchanged, and the command is ignored.
            if(bandwidthConstraints == BandwidthConstraints.Download)
            {
                select.And(tableSelector.GetDownloadColumnName()).IsEqualTo(0);
            }
            else if(bandwidthConstraints == BandwidthConstraints.Upload)
            {
                select.And(tableSelector.GetUploadColumnName()).IsEqualTo(0);
            }
        }
        #endregion
    }
}
