using System;
using BeldaTia.Common.Data;
namespace BeldaTia.DataImporter
{
    /// <summary>
    /// Contract for a background import job that can be started, stopped, and watched for progress
    /// and completion.
    /// </summary>
    public interface IDataImporterJob
    {
        /// <summary>
        /// Start the collecting.
        /// </summary>
        void Start(DataImporterSettings settings);

        /// <summary>
        /// Stop the collecting.
        /// </summary>
        /// <param name="waitToFinish">Wait the collector process to finish.</param>
        void Stop(bool waitToFinish = true);

        /// <summary>
        /// Returns the progress of the job
        /// </summary>
        DataImporterProgress Progress { get; }

        /// <summary>
        /// Job identifier.
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// Event handler to invoke when the job is completed.
        /// </summary>
        event Action<IDataImporterJob> Completed;
    }
}
