using BeldaTia.Common.Data;

namespace BeldaTia.ExtensionsController
{
    /// <summary>
    /// Represents a wrapper for all the operations that can be done 
    /// to an engine, that can be used outside the framework
    /// </summary>
    public interface IExtensionController
    {
        /// <summary>
        /// Longest loading time this controller allows. Callers can compare against it while
        /// polling IsEngineLoaded.
        /// </summary>
        int MaxLoadingTimeAllowed { get; }
        /// <summary>
        /// Starts the engine
        /// </summary>
        void LoadEngine();

        /// <summary>
        /// Verifies if the engine is loaded
        /// </summary>
        /// <returns></returns>
        bool IsEngineLoaded();

        /// <summary>
        /// Gets the engine of type <see cref="EngineType"/>
        /// </summary>
        EngineType GetEngineType();
    }

}
