using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    /// <summary>
    /// The factory defines the contract for creating filters.
    /// Implementing classes will return proper filter based on
    /// given RemoteRule.
    /// </summary>
    public interface FilterFactory
    {
        /// <summary>
        /// Creates proper filter based on the given rule.
        /// </summary>
        /// <param name="input">Rule for which we need to create a filter.</param>
        /// <returns>Filter which will do the job.</returns>
        RemoteFilter CreateFilter(RemoteRule input);
    }
}
