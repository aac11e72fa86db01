namespace BeldaTia.Common.Interfaces
{
    /// <summary>
    /// Implementations act on the given flag to switch anonymization on or off.
    /// </summary>
    public interface AnonymizationStatusController
    {
        /// <summary>
        /// Based on the given value this method will perform all the necessary operation
        /// to turn on or off the Anonymization status
        /// </summary>
        void HandleStatusToggle(bool isEnabled);
    }
}
