/*
 * Wraps the engine status service. Each method opens a new EngineStatusServiceClient, converts the
 * model enum to the service's enum with EngineStatusServiceConverter, makes one call and closes
 * the client. On any exception the client is aborted and the exception rethrown, so every call
 * uses and releases its own channel.
 */
using System;
using LANDETRO.WebMonitor.UI.Services.Models;
using LANDETRO.WebMonitor.UI.Services.Converters;

namespace LANDETRO.WebMonitor.UI.Services
{
    public class EngineStatusService
    {
        public string GetEngineStatusString(EngineStatusType type)
        {
            var client = new EngineStatus.EngineStatusServiceClient();
            try
            {
                client.Open();
                var result = client.GetEngineStatusString(
                    EngineStatusServiceConverter.ToEngineStatusType(type));
                client.Close();
                return result;
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// The service result is converted back to a Models.EngineStatus only after the client has
        /// been closed.
        /// </summary>
        public Models.EngineStatus GetEngineStatus(EngineType type)
        {
            var client = new EngineStatus.EngineStatusServiceClient();
            try
            {
                client.Open();
                var result = client.GetEngineStatus(
                    EngineStatusServiceConverter.ToEngineType(type));
                client.Close();

                return EngineStatusServiceConverter.ToEngineStatus(result);
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        public string GetEngineUpdateStatus(EngineType type)
        {
            var client = new EngineStatus.EngineStatusServiceClient();
            try
            {
                client.Open();
                var result = client.GetEngineUpdateStatus(
                    EngineStatusServiceConverter.ToEngineType(type));
                client.Close();
                return result;
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Only asks the service to begin the update and returns no result. A failure surfaces as
        /// the rethrown exception after the abort.
        /// </summary>
        public void StartUpdateForEngine(EngineType type)
        {
            var client = new EngineStatus.EngineStatusServiceClient();
            try
            {
                client.Open();
                client.StartUpdateForEngine(
                    EngineStatusServiceConverter.ToEngineType(type));
                client.Close();
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Uses the same status-string call as GetEngineStatusString. It returns true only when the
        /// text equals "Not Licensed." ignoring case and including the trailing period, so "Not
        /// Licensed" without the period gives false.
        /// </summary>
        public bool GetIsEngineNotLicensed(EngineStatusType type)
        {
            var client = new EngineStatus.EngineStatusServiceClient();
            try
            {
                client.Open();
                var result = client.GetEngineStatusString(EngineStatusServiceConverter.ToEngineStatusType(type));
                client.Close();

                return result.Equals("Not Licensed.", StringComparison.InvariantCultureIgnoreCase);
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }
    }
}
