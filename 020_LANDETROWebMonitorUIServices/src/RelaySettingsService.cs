/*
 * Wraps each relay-settings operation in its own short-lived RelaySettingsServiceClient, so no
 * client is shared between calls or kept across them. Every method opens the client, makes one
 * call, closes it, and on any exception aborts it and rethrows. Values pass between the UI's
 * Models.RelaySettings and the client's RelaySettings type by copying fields one at a time.
 */
using LANDETRO.WebMonitor.UI.Services.RelaySettings;

namespace LANDETRO.WebMonitor.UI.Services
{
    public class RelaySettingsService
    {
        /// <summary>
        /// Returns a new RelaySettings built from the name, port and enabled flag of the reply, not
        /// the reply object itself.
        /// </summary>
        public RelaySettings.RelaySettings GetRelaySettings()
        {
            var serviceClient = new RelaySettingsServiceClient();
            try
            {
                serviceClient.Open();
                var relaySettings = serviceClient.GetRelaySettings();
                // Close is inside the try, so an exception thrown while closing also reaches
                // Abort.
                serviceClient.Close();

                var response = new RelaySettings.RelaySettings()
                {
                    RelayName = relaySettings.RelayName,
                    RelayPort = relaySettings.RelayPort,
                    RelayIsEnabled = relaySettings.RelayIsEnabled
                };

                return response;
            }
            catch
            {
                // Abort drops the channel without the orderly shutdown Close performs; the bare
                // throw then rethrows the original exception with its stack trace.
                serviceClient.Abort();
                throw;
            }
        }

        /// <summary>
        /// The model's isEnabled field is copied into RelayIsEnabled on the outgoing object.
        /// </summary>
        public void SetRelaySettings(Models.RelaySettings relaySettings)
        {
            var serviceClient = new RelaySettingsServiceClient();
            try
            {
                serviceClient.Open();
                serviceClient.SetRelaySettings(
                    new RelaySettings.RelaySettings()
                    {
                        RelayName = relaySettings.RelayName,
                        RelayPort = relaySettings.RelayPort,
                        RelayIsEnabled = relaySettings.isEnabled
                    }
                );
                serviceClient.Close();

                return;
            }
            catch
            {
                serviceClient.Abort();
                throw;
            }
        }

        public RelayStatus CheckRelaySettings(Models.RelaySettings unsavedRelaySettings)
        {
            var serviceClient = new RelaySettingsServiceClient();
            try
            {
                serviceClient.Open();
                // Only name and port are sent; RelayIsEnabled is not set on this object.
                var response = serviceClient.CheckRelaySettings(
                    new RelaySettings.RelaySettings()
                    {
                        RelayName = unsavedRelaySettings.RelayName,
                        RelayPort = unsavedRelaySettings.RelayPort
                    }
                    );
                serviceClient.Close();

                return response;
            }
            catch
            {
                serviceClient.Abort();
                throw;
            }
        }

        /// <summary>
        /// Takes no input and passes the service's RelayStatus back unchanged.
        /// </summary>
        public RelayStatus GetRelayStatus()
        {
            var serviceClient = new RelaySettingsServiceClient();
            try
            {
                serviceClient.Open();
                var response = serviceClient.GetRelayStatus();
                serviceClient.Close();

                return response;
            }
            catch
            {
                serviceClient.Abort();
                throw;
            }
        }
    }
}
