namespace BeldaTia.Core
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    /// <summary>
    /// Alerts are found by string id, and a dismissed alert is referenced by the same id.
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IStartUpTasksAlertSettingsService
    {
        /// <summary>
        /// Gets a list of start-up task alerts.
        /// </summary>
        /// <returns>
        /// a list of start-up task alerts
        /// </returns>
        [OperationContract]
        IEnumerable<TaskAlert> GetStartUpTaskAlertList();

        /// <summary>
        /// Dismisses a start-up task alert.
        /// </summary>
        /// <param name="id">The identifier.</param>
        [OperationContract]
        void DismissStartUpTaskAlertId(string id);
    }
}
