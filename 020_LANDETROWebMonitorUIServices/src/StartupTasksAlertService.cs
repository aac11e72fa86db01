/*
 * Fetches startup task alerts from the remote settings service, maps them to model objects sorted
 * by priority, and forwards dismissals. Each call builds its own client, opens it, makes one call
 * and closes it, aborting and rethrowing on any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LANDETRO.WebMonitor.UI.Common.Extensions.EnumerableExtensions;
using LANDETRO.WebMonitor.UI.Services.Models;
using LANDETRO.WebMonitor.UI.Services.StartupTasksAlerts;
using TaskAlert = LANDETRO.WebMonitor.UI.Services.Models.TaskAlert;

namespace LANDETRO.WebMonitor.UI.Services
{
    public class StartupTasksAlertService
    {
        public IEnumerable<TaskAlert> GetStartUpTasksAlertList()
        {
            var client = new StartUpTasksAlertSettingsServiceClient();
            try
            {
                client.Open();
                var tasks = client.GetStartUpTaskAlertList();
                client.Close();

                // A reply for which IsNullOrEmpty holds yields an empty sequence, so callers never
                // get null back.
                if (tasks.IsNullOrEmpty())
                    return Enumerable.Empty<TaskAlert>();

                // OrderBy is stable, so alerts with equal priority keep the service's order; the
                // mapping runs lazily when enumerated.
                return tasks.Select(taskAlert => new TaskAlert
                {
                    Id = taskAlert.id,
                    Name = taskAlert.alertName,
                    Priority = taskAlert.priority,
                    Message = taskAlert.helpMessage,
                    Url = taskAlert.link
                }).OrderBy(taskAlert => taskAlert.Priority);
            }
            catch(Exception)
            {
                // Abort rather than Close, since Close on a faulted channel throws; the bare throw
                // keeps the original stack trace.
                client.Abort();
                throw;
            }
        }

        public void DismissStartUpTaskAlert(string taskAlertId)
        {
            var client = new StartUpTasksAlertSettingsServiceClient();

            try
            {
                client.Open();
                client.DismissStartUpTaskAlertId(taskAlertId);
                client.Close();
            }
            catch(Exception)
            {
                client.Abort();
                throw;
            }
        }

    }
}
