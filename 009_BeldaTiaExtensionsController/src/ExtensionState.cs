namespace BeldaTia.ExtensionsController
{
    /// <summary>
    /// Possible engine states.
    /// </summary>
    public enum ExtensionState
    {
        /// <summary>
        /// Implicit values run from 0 in declaration order, so inserting or reordering members
        /// changes them.
        /// </summary>
        Stopped,
        Started,
        Starting,
        Stopping,
        IsDeploying,
        IsInvalid
    }
}
