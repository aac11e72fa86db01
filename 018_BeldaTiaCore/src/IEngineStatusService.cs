/*
 * Exposes over WCF engine status queries, namely a status object and an update status string per
 * EngineType, plus a status string for an EngineStatusType. It also offers an operation that
 * starts an update for a given engine.
 */
namespace BeldaTia.Core
{
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IEngineStatusService
    {
        [OperationContract]
        string GetEngineStatusString(EngineStatusType type);

        [OperationContract]
        EngineStatus GetEngineStatus(EngineType type);

        [OperationContract]
        string GetEngineUpdateStatus(EngineType type);

        /// <summary>
        /// Returns void and is not marked one-way, so the caller still waits for the service reply.
        /// </summary>
        [OperationContract]
        void StartUpdateForEngine(EngineType type);
    }
}
