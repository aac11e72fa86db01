namespace BeldaTia.Core
{
    #region

    using System.ServiceModel;

    using BeldaTia.Common.Data;

    #endregion

    /// <summary>
    /// A job is started, polled and stopped through the int id that StartJob returns.
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IDataImporterService
    {
        /// <summary>
        /// Keep this id; it is the only handle that StopJob and GetJobProgress accept.
        /// </summary>
        [OperationContract]
        int StartJob(DataImporterSettings settings);

        /// <summary>
        /// One-way in effect: nothing is returned, so callers must poll progress to see whether the
        /// job stopped.
        /// </summary>
        [OperationContract]
        void StopJob(int jobId);

        /// <summary>
        /// Poll this with the id from StartJob to follow a running import.
        /// </summary>
        [OperationContract]
        DataImporterProgress GetJobProgress(int jobId);

        /// <summary>
        ///     Determines whether [is DB source same as destination] [the specified settings].
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>
        ///     <c>true</c> if [is DB source same as destination] [the specified settings]; otherwise, <c>false</c>.
        /// </returns>
        [OperationContract]
        bool IsDbSourceSameAsDestination(DatabaseSettings settings);

        [OperationContract]
        bool IsAnyJobPending();
    }
}
