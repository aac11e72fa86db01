using BeldaTia.Common.Data;

namespace BeldaTia.AutoUpdate
{
    /// <summary>
    /// Mails the administrators the result of an engine's update.
    /// </summary>
    public interface INotificationSender
    {
        void SendNotification(EngineType engineType, bool updateSucceeded);
    }
}
