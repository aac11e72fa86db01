/*
 * Contract for listing start-up task alerts and turning each one on or off by its string id.
 */
namespace BeldaTia.Common.Interfaces
{
    using System.Collections.Generic;
    using BeldaTia.Common.Data;

    public interface IStartUpTaskAlertSettings
    {
        IEnumerable<TaskAlert> GetStartUpTaskAlertList();

        void DisableStartupTaskAlert(string id);

        void EnableStartupTaskAlert(string id);
    }
}
