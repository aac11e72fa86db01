/*
 * Sets logon credentials for a service, and grants the user the right to log on as a service.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface ServicesCredentialsUpdater
    {
        void SetCredentials(BeldaTiaService service, Credentials credentials);
        void SetLogonAsServiceForUser(Credentials credentials);
    }
}
