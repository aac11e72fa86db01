using BeldaTia.Common.Data;

namespace BeldaTia.ExtensionsController
{
    /// <summary>
    /// Used for deploying the engine on the management machine
    /// </summary>
    public interface FilterExtensionDeployer
    {
        /// <summary>
        /// Deploys an engine for an install folder to another.
        /// </summary>
        /// <param name="updateLocation">The installation folder</param>
        /// <param name="updateName">The engine install name</param>
        /// <param name="extensionPath">The engine instance path</param>
        void DeployExtension(string updateLocation, string updateName, string extensionPath, string versionFile);

        /// <summary>
        /// Checks an instance path, the same kind of value that DeployExtension takes as
        /// extensionPath.
        /// </summary>
        bool IsEngineDeployed(string extensionPath);
    }
}
