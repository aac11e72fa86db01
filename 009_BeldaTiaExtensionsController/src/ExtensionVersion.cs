namespace BeldaTia.ExtensionsController
{
    /// <summary>
    /// Used to maintain a engine version information.
    /// </summary>
    public interface ExtensionVersion
    {
        /// <summary>
        /// Version data for one engine, with GetVersionFile naming the file that holds it.
        /// </summary>
        VersionInfo GetCurrentVersion();

        void InvalidateCurrentVersion();

        string GetVersionFile();

        void UpdateComplete();
    }
}
