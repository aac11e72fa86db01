using System;

namespace BeldaTia.ExtensionsController
{
    /// <summary>
    /// Represents a connection layer for a specific engine
    /// </summary>
    public interface IExtensionChannel : IDisposable
    {
        /// <summary>
        /// Starts the connection to the engine
        /// </summary>
        void Start(int numberOfRetries);

        /// <summary>
        /// Returns true if the connection to the service is open; otherwise, false
        /// </summary>
        /// <returns></returns>
        bool IsOpen();

        /// <summary>
        /// Separate from IsOpen. Running state is queried on its own, independent of whether the
        /// connection is open.
        /// </summary>
        bool IsRunning();

        /// <summary>
        /// Closes the comunication channels to the engine
        /// </summary>
        void ShutDown();

        /// <summary>
        /// Enables the engine communication
        /// </summary>
        void Enable();

        /// <summary>
        /// Disables the engine communication
        /// </summary>
        void Disable();
    }
}
