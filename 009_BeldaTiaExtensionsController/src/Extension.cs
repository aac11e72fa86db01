using System;
using System.Threading.Tasks;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController
{
    /// <summary>
    /// Base interface for managing engine's controller extension process.
    /// </summary>
    public interface Extension
    {
        /// <summary>
        /// Gets the engine of type <see cref="EngineType"/>.
        /// </summary>
        EngineType Type { get; }

        /// <summary>
        /// Checks if the engine is licensed or not
        /// </summary>
        bool IsLicensed { get; set; }

        /// <summary>
        /// Start extension providing licensing information.
        /// </summary>
        Task<Exception> Start();

        /// <summary>
        /// Start extension providing licensing information.
        /// </summary>
        /// <param name="isOnUpdate">Is extensions started in response to complete update operation.</param>
        void Start(bool isOnUpdate);

        /// <summary>
        /// Stop extension.
        /// </summary>
        void Stop();

        /// <summary>
        /// Enables the engine
        /// </summary>
        void Enable();

        /// <summary>
        /// Disable the engine
        /// </summary>
        void Disable();

        /// <summary>
        /// Reports whether the engine is currently enabled. It is the query counterpart to Enable
        /// and Disable.
        /// </summary>
        bool IsEnabled();

        /// <summary>
        /// Get version information.
        /// </summary>
        VersionInfo GetVersionInfo();

        /// <summary>
        /// Waits until the extension reaches a desired state or the given timeout expires 
        /// </summary>
        /// <param name="expectedState">The state of extension we are waitind for</param>
        /// <param name="timeoutInMilliseconds">How long do we wait until giving up</param>
        void WaitForState(ExtensionState expectedState, int timeoutInMilliseconds);

        /// <summary>
        /// Registered notifiers receive the channel id and engine type through
        /// ExtensionStateNotifier.
        /// </summary>
        void RegisterObserver(ExtensionStateNotifier notifier);

        /// <summary>
        /// Pushes the current state to the registered observers.
        /// </summary>
        void NotifyExtensionState();

        /// <summary>
        /// Invalidates current version information.
        /// </summary>
        void Invalidate();

        /// <summary>
        /// Whether the engine process runs, reported separately from the ExtensionState that
        /// GetState returns.
        /// </summary>
        bool IsProcessRunning();

        /// <summary>
        /// Gets the state of an engine extension.
        /// </summary>
        ExtensionState GetState();

        /// <summary>
        /// Gets the state of extension waiting during predefined period of time for answer from engine.
        /// </summary>
        /// <param name="timeout">How long do we want to wait or null for default value of 5 seconds.</param>
        ExtensionState GetState(TimeSpan? timeout);

        /// <summary>
        /// Downloads, backups current engine folder and deploy extension to prepare
        /// extension for start. 
        /// </summary>
        /// <param name="updateLocation">Url to package to install.</param>
        /// <param name="updateName">Name of package to install.</param>
        void DeployUpdateFromLocation(string updateLocation, string updateName);

        /// <summary>
        /// Stores last update update time.
        /// </summary>
        /// <param name="lastUpdate">Time of last updated completition.</param>
        void SetLastUpdate(DateTime lastUpdate);

        /// <summary>
        /// Supplies licensing data. The tracing decorator passes it through unchanged.
        /// </summary>
        void SetApplicationInfo(ExtensionLicensing licensingData);
    }
}
