/*
 * Declares the WCF contract for per-engine update control: starting and cancelling an update,
 * reading its status, and reading and writing per-engine settings and engine data. It also has
 * global switches for success notifications, and every setter returns a bool to the caller.
 */
using System.ServiceModel;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IAutoUpdateService
    {
        /// <summary>
        /// One-way: the client returns as soon as the message is sent and gets no result or fault,
        /// so any outcome has to be read through another operation, such as GetUpdateStatus.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void StartUpdateForEngine(EngineType engineType);

        [OperationContract]
        UpdateStatus GetUpdateStatus(EngineType engineType);

        [OperationContract]
        void CancelUpdateForEngine(EngineType engineType);

        [OperationContract]
        EngineSettings GetAutoUpdateSettings(EngineType engineType);

        [OperationContract]
        bool SetAutoUpdateSettings(EngineType engineType, EngineSettings settings);

        [OperationContract]
        AutoUpdateEngineData GetAutoUpdateEngineData(EngineType engineType);

        [OperationContract]
        bool GetNotifySuccessfulUpdatesForSecEngines();

        [OperationContract]
        bool SetNotifySuccessfulUpdatesForSecEngines(bool enabled);

        [OperationContract]
        bool GetNotifySuccessfulUpdatesForWebgrade();

        [OperationContract]
        bool SetNotifySuccessfulUpdatesForWebgrade(bool state);

        [OperationContract]
        bool SetNotifySuccessfulAppliedPatches(bool enabled);

        [OperationContract]
        bool GetNotifySuccessfulAppliedPatches();
    }
}
