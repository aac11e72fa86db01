/*
 * Validates a Credentials value twice over: for user name and password, and for administrator
 * rights.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface CredentialsValidator
    {
        void ValidateUserNameAndPassword(Credentials credentials);
        void ValidateUserIsAdministrator(Credentials credentials);
    }
}
