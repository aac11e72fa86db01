namespace BeldaTia.AutoUpdate
{
    /// <summary>
    /// Counts the time the licence has gone without a valid answer from the vendor.
    /// </summary>
    public interface LicenseCheckCounter
    {
        void UpdateIsValid(LicenseValidity validity);

        bool ShouldDisableEngines();
    }

    public interface DateTimeFactory
    {
        System.DateTime Now();
    }
}
