using BeldaTia.Common.Data;

namespace BeldaTia.ExtensionsController
{
    /// <summary>
    /// Used for updating the engines
    /// </summary>
    public interface ExtensionsUpdater
    {
        /// <summary>
        /// Updates a specific engine
        /// </summary>
        /// <param name="engineType">The engine that will be updated</param>
        /// <param name="updateLocation">The url from where the update data will be taken</param>
        /// <param name="updateName">The engine update name</param>
        void UpdateExtension(EngineType engineType, string updateLocation, string updateName);
    }
}
