namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Selects how traffic reaches the filter: an internal proxy or gateway routing.
    /// </summary>
    public enum NetworkConfiguration
    {
        /// <summary>
        /// Internal proxy mode
        /// </summary>
        SimpleProxy,

        /// <summary>
        /// Gateway mode
        /// </summary>
        GatewayMode
    }
}
