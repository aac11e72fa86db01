namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// How a list of users applies to a filter.
    /// </summary>
    public enum FilterByUserType
    {
        /// <summary>
        /// Not set
        /// </summary>
        None,

        /// <summary>
        /// Exclude all listed users
        /// </summary>
        ExcludeOnly,

        /// <summary>
        /// Allow listed users only.
        /// </summary>
        AllowOnly
    }
}
