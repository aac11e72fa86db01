/*
 * Loads and saves the license key kept in Data\Licensing.xml under the given path.
 */
using System.IO;
using BeldaTia.Common;
using BeldaTia.Common.Configurations;

namespace BeldaTia.ConfigManager
{
    internal class LicensingSettings
    {
        private Licensing licensing;
        private string filePath;

        public LicensingSettings(string path)
        {
            filePath = Path.Combine(path, @"Data\Licensing.xml");
            // A direct cast: a null load passes through to the default below, but an object of
            // another type throws InvalidCastException.
            licensing = (Licensing)Serializer.DeserializeObjectDataContract(filePath, typeof(Licensing));
            ValidateOrCreateDefault();
        }

        public string GetLicenseKey()
        {
            return licensing.LicenseKey;
        }

        public void SetLicenseKey(string key)
        {
            licensing.LicenseKey = key;
            Serializer.SerializeObjectDataContract(licensing, filePath);
        }

        private void ValidateOrCreateDefault()
        {
            // This empty default is not saved until SetLicenseKey runs.
            if (licensing == null)
                licensing = new Licensing();
        }
    }
}
