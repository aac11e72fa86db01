using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    /// <summary>
    /// Coordinates enabling and disabling of engine extensions with the filter service lifecycle.
    /// </summary>
    public interface ExtensionsEngineStateNotifier
    {
        /// <summary>
        /// Notify the Core Service that the Web Filter service has restarted.
        /// Any possible extension should be active when called.
        /// </summary>
        void TriggerOnFilterRestart();

        /// <summary>
        /// Ignore if a newer policy is received meanwhile 
        /// at the moment enableing this extension is in progress
        /// </summary>
        void EnableExtension(EngineType engineType);

        /// <summary>
        /// Ignore if a newer policy is received meanwhile 
        /// at the moment disabling this extension is in progress
        /// </summary>
        void DisableExtension(EngineType engineType);

        /// <summary>
        /// Blocks the caller until the extension for the given engine type has started.
        /// </summary>
        void WaitForExtensionStart(EngineType engineType);
    }
}
