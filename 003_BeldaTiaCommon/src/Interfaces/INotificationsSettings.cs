/*
 * Gets and sets the notification settings; the setter reports its success as a bool.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface INotificationsSettings
    {
        NotificationsSettingsData GetNotificationsSettings();

        bool SetNotificationsSettings(NotificationsSettingsData settings);
    }
}
