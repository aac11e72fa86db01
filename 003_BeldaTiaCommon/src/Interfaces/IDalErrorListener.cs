/*
 * Notified through RaiseDalUpdateErrorOccurred when writing the statistics database fails.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface IDalErrorListener
    {
        void DalUpdateErrorOccurred();
    }
}
