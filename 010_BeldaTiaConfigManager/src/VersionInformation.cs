using System.IO;
using BeldaTia.Common;
using BeldaTia.Common.Configurations;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// This class provides version information of an installed WebMonitor instance.
    /// </summary>
    internal class VersionInformation
    {
        /// <summary>
        /// Initializes an instance of the <see cref="VersionInformation"/> class.
        /// </summary>
        /// <param name="path">Path to the folder whose "Data" subfolder contains the version information xml file.</param>
        public VersionInformation(string path)
        {
            // The "Data" subfolder is relative to the given path. A missing or unreadable file
            // gives an empty default Versioning instead of an exception.
            string filePath = Path.Combine(path, "Data\\Version.xml");
            this.versioning = (Versioning)Serializer.DeserializeObjectDataContract(filePath, typeof(Versioning));
            this.ValidateOrCreateDefault();
        }

        /// <summary>
        /// Gets the product version string.
        /// </summary>
        /// <returns>The product version.</returns>
        public string GetVersion()
        {
            return this.versioning.Version;
        }

        /// <summary>
        /// Gets the build number string.
        /// </summary>
        /// <returns>The build number.</returns>
        public string GetBuildNumber()
        {
            return this.versioning.BuildNumber;
        }

        /// <summary>
        /// Validates the deserialized versioning object.
        /// If versioning is null, creates a new definition.
        /// </summary>
        private void ValidateOrCreateDefault()
        {
            if (this.versioning == null)
            {
                this.versioning = new Versioning();
            }
        }

        private Versioning versioning;
    }
}
