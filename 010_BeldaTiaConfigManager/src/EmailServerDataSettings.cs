/*
 * Serves the email server settings read lazily from EmailServerSettingsData.xml in the application
 * data folder, and caches the object after the first successful load.
 */
using System.ComponentModel.Composition;
using System.IO;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IEmailServerDataSettings))]
    class EmailServerDataSettings : IEmailServerDataSettings
    {
        private EmailServerSettingsData emailSettingsData;
        private string filePath;
        private EmailServerSettingsData EmailSettingsData
        {
            get
            {
                // A null result leaves the cache empty, so the next access reads the file again.
                if (emailSettingsData == null)
                    emailSettingsData = DeserializeServerDataList(filePath);
                return emailSettingsData;
            }
        }

        [ImportingConstructor]
        public EmailServerDataSettings(IGeneralSettings generalSettings)
        {
            filePath = Path.Combine(generalSettings.GetApplicationDataPath(), "EmailServerSettingsData.xml");
        }

        #region Configuration referenced Methods

        private object settingsLock = new object();

        public EmailServerSettingsData GetEmailServerSettingsData()
        {
            // The lock stops two first callers from both loading the file; after that every caller
            // receives the same cached instance, not a copy.
            lock (settingsLock)
            {
                return EmailSettingsData;
            }
        }

        #endregion Configuration referenced Methods

        private static EmailServerSettingsData DeserializeServerDataList(string filePath)
        {
            var serializer = new DataContractSerializerUtility<EmailServerSettingsData>();
            return serializer.Deserialize(filePath);
        }

        private void UpdateEmailSettingsData()
        {
            var serializer = new DataContractSerializerUtility<EmailServerSettingsData>();
            serializer.Serialize(EmailSettingsData, filePath);
            // Clearing the cache after writing makes the next read reload from disk. The write
            // goes through EmailSettingsData, so an empty cache is loaded from the file before it
            // is saved.
            emailSettingsData = null;
        }
    }
}
