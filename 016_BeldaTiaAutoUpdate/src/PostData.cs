/*
 * Holds licence, product and installation details and formats them into one string of key=value
 * pairs joined by ampersands.
 */
namespace BeldaTia.AutoUpdate
{
    public class PostData
    {
        public string LicenseKey { get; set; }

        public string Path { get; set; }

        public string EmailAddress { get; set; }

        public string ProductCode { get; set; }

        public string Version { get; set; }

        public string BuildNumber { get; set; }

        public string InstallID { get; set; }

        public string HashData { get; set; }

        public override string ToString()
        {
            // Values are inserted without encoding, and a null property becomes an empty value, so
            // a null Path yields "path=&email=...".
            string resource = string.Format("license={0}&path={1}&email={2}&prodcode={3}&prodver={4}&build={5}&InstallID={6}&hashData={7}",
                                        LicenseKey, Path, EmailAddress, ProductCode, Version, BuildNumber, InstallID, HashData);

            return resource;
        }
    }
}
