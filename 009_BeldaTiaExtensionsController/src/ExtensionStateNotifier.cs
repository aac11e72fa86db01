using BeldaTia.Common.Data;

namespace BeldaTia.ExtensionsController
{
    /// <summary>
    /// Receives the channel id and engine type of the extension whose state changed.
    /// </summary>
    public interface ExtensionStateNotifier
    {
        /// <summary>
        /// Notifies observers of state changes
        /// </summary>
        void NotifyExtensionState(string avChannelId, EngineType engineType);
    }
}
