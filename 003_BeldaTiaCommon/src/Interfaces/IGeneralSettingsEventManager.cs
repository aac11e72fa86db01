namespace BeldaTia.Common.Interfaces
{
    public interface IGeneralSettingsEventManager
    {
        /// <summary>
        /// Tells every IDalErrorListener that updating the statistics database failed.
        /// </summary>
        void RaiseDalUpdateErrorOccurred();
    }
}
