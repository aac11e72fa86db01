/*
 * Sends administrative requests to a services-controller endpoint: checking admin credentials,
 * restarting one service or all services, enabling a service privilege and setting service
 * credentials. Each method builds its own client, opens it, converts UI models with
 * ServicesControllerConvertor.ToCoreData, makes one call and closes it, so no client or state is
 * shared between calls. On failure the client is aborted and the error rethrown, and credential
 * validation first turns three typed faults into UI exceptions.
 */
using System;
using System.ServiceModel;
using LANDETRO.WebMonitor.UI.Services.Converters;
using LANDETRO.WebMonitor.UI.Services.Models;
using LANDETRO.WebMonitor.UI.Services.ServicesController;
using BeldaTiaService = LANDETRO.WebMonitor.UI.Services.Models.BeldaTiaService;
using Credentials = LANDETRO.WebMonitor.UI.Services.Models.Credentials;

namespace LANDETRO.WebMonitor.UI.Services
{
    public class BeldaTiaServicesController
    {
        /// <summary>
        /// Returns quietly when the credentials are accepted. A rejection arrives as a typed fault
        /// and leaves as WrongPasswordException, UserNotFoundException or
        /// UserNotAnAdministratorException.
        /// </summary>
        public void ValidateAdminCredentials(Credentials credentials)
        {
            var client = new BeldaTiaServicesControllerServiceClient();
            try
            {
                client.Open();
                client.ValidateAdminCredentials(ServicesControllerConvertor.ToCoreData(credentials));
                client.Close();
            }
            catch (FaultException<WrongPasswordFault> ex)
            {
                // Abort, not Close: a faulted channel cannot be closed normally, and Abort
                // releases it at once.
                client.Abort();
                throw new WrongPasswordException(ex.Detail.UserName, ex.Detail.Target);
            }
            catch (FaultException<UserNotFoundFault> ex)
            {
                client.Abort();
                throw new UserNotFoundException(ex.Detail.UserName);
            }
            catch (FaultException<UserNotAdministratorFault> ex)
            {
                client.Abort();
                throw new UserNotAnAdministratorException(ex.Detail.UserName);
            }
            catch (Exception ex)
            {
                // Catches anything the typed clauses above did not, such as communication errors.
                // It must stay last because C# rejects a specific catch placed after a general
                // one, and throw; keeps the original stack trace.
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Converts the UI service model to its contract form and asks the controller to restart
        /// that one service.
        /// </summary>
        public void RestartService(BeldaTiaService service)
        {
            var client = new BeldaTiaServicesControllerServiceClient();
            try
            {
                client.Open();
                client.RestartService(ServicesControllerConvertor.ToCoreData(service));
                client.Close();
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Same open, call, close pattern with no payload sent.
        /// </summary>
        public void RestartServices()
        {
            var client = new BeldaTiaServicesControllerServiceClient();
            try
            {
                client.Open();
                client.RestartServices();
                client.Close();
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }

        public void EnableServicePrivilege(Credentials credentials)
        {
            var client = new BeldaTiaServicesControllerServiceClient();
            try
            {
                client.Open();
                client.EnableServicePrivilege(ServicesControllerConvertor.ToCoreData(credentials));
                client.Close();
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Like EnableServicePrivilege, this passes converted credentials; the two differ only in
        /// the remote operation called.
        /// </summary>
        public void SetServicesCredentials(Credentials credentials)
        {
            var client = new BeldaTiaServicesControllerServiceClient();
            try
            {
                client.Open();
                client.SetServicesCredentials(ServicesControllerConvertor.ToCoreData(credentials));
                client.Close();
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }
    }
}
