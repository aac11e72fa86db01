/*
 * Contract for import jobs: StartJob returns the int id that StopJob and GetJobProgress take, with
 * checks for pending jobs and for a source equal to the destination.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
	public interface IDataImporter
	{
		int StartJob(DataImporterSettings settings);
		void StopJob(int jobId);
		DataImporterProgress GetJobProgress(int jobId);
		bool IsAnyJobPending();
		bool IsDbSourceSameAsDestination(DatabaseSettings settings);
	}
}
