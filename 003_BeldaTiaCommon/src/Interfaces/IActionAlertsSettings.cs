/*
 * Contract for reading and changing stored action alert settings by integer id; add, update and
 * remove report success as a bool.
 */
namespace BeldaTia.Common.Interfaces
{
    using System.Collections.Generic;
    using BeldaTia.Common.Data;

    public interface IActionAlertsSettings
    {
        IEnumerable<ActionAlertSettings> GetActionAlertsSettings();
        ActionAlertSettings GetActionAlert(int id);
        bool AddActionAlert(ActionAlertSettings actionAlert);
        bool UpdateActionAlert(ActionAlertSettings actionAlert);
        bool RemoveActionAlert(int id);
    }
}
