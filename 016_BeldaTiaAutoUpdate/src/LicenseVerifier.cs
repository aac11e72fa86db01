namespace BeldaTia.AutoUpdate
{
    /// <summary>
    /// Checks the licence with the vendor and switches the engines off or on by the answer.
    /// </summary>
    public interface LicenseVerifier
    {
        void ValidateEngines();
    }
}
