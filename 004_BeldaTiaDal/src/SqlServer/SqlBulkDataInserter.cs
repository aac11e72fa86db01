using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.SqlServer {
    /// <summary>
    /// Represents a class used to insert data in bulk.
    /// </summary>
    [Export(typeof(IBulkDataInserter))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SqlBulkDataInserter : IBulkDataInserter {

        /// <summary>
        /// The bulk data processor class.
        /// </summary>
        private ActivityBulkDataProcessor bulkDataProcessor = ActivityBulkDataProcessor.Instance;

        /// <summary>
        /// Processes the pending bulk inserted data.
        /// </summary>
        public void ProcessPendingBulkData() {
            // Uses the Query connection. With no connection string configured this returns quietly
            // and processes nothing.
            SqlDataAccessor dataAccessor = new SqlDataAccessor();
            string connectionString = dataAccessor.GetConnectionString(SqlDataAccessor.ConnectionType.Query);

            if (string.IsNullOrEmpty(connectionString)) {
                return;
            }

            // Blocks the caller until every batch has run.
            bulkDataProcessor.StartProcessingAllData(connectionString);
        }

       
    }
}
