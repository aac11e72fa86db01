namespace BeldaTia.Common.Interfaces
{
    /// <summary>
    /// Start-up task alerts raised by the data importer: a pending statistics database update is
    /// shown to the user until it is done.
    /// </summary>
    public interface IStartupTasksAlerter
    {
        void SetDalUpdatePending(bool pending);
    }
}
