/*
 * Supplies the email server settings data through a single getter.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IEmailServerDataSettings
    {
        EmailServerSettingsData GetEmailServerSettingsData();
    }
}
