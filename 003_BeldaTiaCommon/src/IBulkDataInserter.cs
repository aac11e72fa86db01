/*
 * Contract for a type that processes its pending bulk data when asked, with no arguments or
 * result.
 */
namespace BeldaTia.Common
{
    public interface IBulkDataInserter
    {
        void ProcessPendingBulkData();
    }
}
