namespace BeldaTia.ExtensionsController
{
    /// <summary>
    /// Used for enabling a specific extension
    /// </summary>
    public interface FilterExtensionEnabler
    {
        /// <summary>
        /// Sets the enabling state of a specific engine
        /// </summary>
        /// <param name="newState"></param>
        void SetEnableState(bool newState);
    }
}
