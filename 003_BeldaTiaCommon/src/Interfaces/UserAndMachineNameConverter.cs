/*
 * Converts a user name string, or a whole Credentials value, into another form.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface UserAndMachineNameConverter
    {
        string ConvertUserName(string userName);
        Credentials ConvertCredentials(Credentials credentials);
    }
}
