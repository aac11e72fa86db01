/*
 * Keeps the logging options in memory and saves them to LoggingSettings.xml in the application's
 * Data folder. The parameterless constructor loads that file. If the file is absent, it creates
 * enabled defaults with empty exclusion and full-URL lists and saves them at once. The other
 * constructor reads through a serializer passed in by the caller. Reads and updates share one
 * lock, and each update rewrites the file.
 */
using System.IO;
using System.Linq;
using System.ComponentModel.Composition;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager.Logging
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(ILoggingSettings))]
    public class LoggingSettings : ILoggingSettings
    {
        #region Private Members
        /// <summary>
        /// Recomputed on each access from a new GeneralSettings, so it follows whatever
        /// GetApplicationPath returns at that moment; an application path of App gives
        /// App\Data\LoggingSettings.xml.
        /// </summary>
        private string FilePath
        {
            get
            {
                GeneralSettings settings = new GeneralSettings();
                string applicationPath = settings.GetApplicationPath();
                string path = Path.Combine(applicationPath, "Data", "LoggingSettings.xml");
                return path;
            }
        }

        /// <summary>
        /// Guards loggingOptions so a read never overlaps an update, and overlapping updates save
        /// one at a time.
        /// </summary>
        private readonly object syncObject = new object();
        private LoggingOptions loggingOptions;
        private ISerializer<LoggingOptions> loggingSettingsSerializer;
        #endregion

        #region Constructor
        public LoggingSettings()
        {
            loggingSettingsSerializer = new DataContractSerializerUtility<LoggingOptions>();
            
            if (!File.Exists(FilePath))
            {
                loggingOptions = new LoggingOptions
                                     {
                                         Status = LoggingStatus.Enabled,
                                         ExcludedEntities = Enumerable.Empty<LoggingEntity>(),
                                         ExcludedCategories = Enumerable.Empty<string>(),
                                         ExcludedDomains = Enumerable.Empty<string>(),
                                         FullUrlEntities = Enumerable.Empty<LoggingEntity>(),
                                         FullUrlCategories = Enumerable.Empty<string>(),
                                         FullUrlDomains = Enumerable.Empty<string>(),
                                     };
                // Saving the defaults at once means the next construction finds the file and
                // deserializes it instead of rebuilding the defaults.
                SaveLoggingOptions();
            }
            else
            {
                loggingOptions = loggingSettingsSerializer.Deserialize(FilePath);
            }
        }

        /// <summary>
        /// Takes the serializer from the caller and reads FilePath straight away, without the
        /// existence check or default creation done by the parameterless constructor.
        /// </summary>
        public LoggingSettings(ISerializer<LoggingOptions> serializer)
        {
            loggingSettingsSerializer = serializer;
            loggingOptions = loggingSettingsSerializer.Deserialize(FilePath);
        }
        #endregion

        #region Interface Implementation
        public LoggingOptions GetLoggingSettings()
        {
            lock (syncObject)
            {
                return loggingOptions;
            }
        }

        public void UpdateLoggingSettings(LoggingOptions options)
        {
            lock (syncObject)
            {
                loggingOptions = options;
                // Saving inside the lock keeps the file in step with the in-memory options,
                // because two concurrent updates cannot interleave their assignments and writes.
                SaveLoggingOptions();
            }
        }
        #endregion

        #region Private Members
        private void SaveLoggingOptions()
        {
            loggingSettingsSerializer.Serialize(loggingOptions, FilePath);
        }
        #endregion
    }
}
