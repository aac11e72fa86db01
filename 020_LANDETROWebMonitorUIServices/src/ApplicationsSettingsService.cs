/*
 * Looks up one application by name through a fresh service client per call: open it, make the one
 * call, close it, and abort it if any step throws.
 */
using System;
using LANDETRO.WebMonitor.UI.Services.ApplicationsSettings;

namespace LANDETRO.WebMonitor.UI.Services
{
    public class ApplicationsSettingsService
    {
        public Application GetApplicationByName(string appName)
        {
            var client = new ApplicationsSettingsServiceClient();
            try
            {
                client.Open();
                var application = client.GetApplicationByName(appName);
                client.Close();

                return application;
            }
            catch (Exception)
            {
                // Abort rather than Close, because closing a faulted channel throws again; the
                // bare throw then rethrows the original exception.
                client.Abort();
                throw;
            }
        }
    }
}
