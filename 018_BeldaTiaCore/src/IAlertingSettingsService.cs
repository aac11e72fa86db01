using System.Collections.Generic;
using System.ServiceModel;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
	/// <summary>
	/// Interface definition for IAlertingSettingsService
	/// </summary>
	[ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]    
	public interface IAlertingSettingsService
	{
        /// <summary>
        /// Get action alert settings
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        IEnumerable<ActionAlertSettings> GetActionAlertsSettings();

        /// <summary>
        /// Get action alert by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [OperationContract]
        ActionAlertSettings GetActionAlert(int id);

        /// <summary>
        /// Update action alert
        /// </summary>
        /// <param name="actionAlert"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateActionAlert(ActionAlertSettings actionAlert);

        /// <summary>
        /// Set action alert state
        /// </summary>
        /// <param name="id"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        [OperationContract]
        bool SetActionAlertState(int id, bool flag);

        /// <summary>
        /// Remove action alert
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [OperationContract]
        bool RemoveActionAlert(int id);


    }
}
