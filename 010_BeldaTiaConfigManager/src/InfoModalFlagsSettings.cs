/*
 * Holds the flags that decide which tutorials and warnings the UI shows, loaded from
 * InfoModalFlags.xml in the data path.
 */
using System.IO;
using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
    internal class InfoModalFlagsSettings
    {
        private InfoModalFlags flags;
        private string filePath;

        public InfoModalFlagsSettings(string dataPath)
        {
            filePath = Path.Combine(dataPath, "InfoModalFlags.xml");
            flags = Serializer.DeserializeObjectDataContract(filePath, typeof(InfoModalFlags)) as InfoModalFlags;
            ValidateOrCreateDefault();
        }

        public InfoModalFlags GetFlags()
        {
            return flags;
        }

        /// <summary>
        /// The caller's object replaces the held one by reference and is then written whole, so
        /// changes the caller makes to it later show up in GetFlags even before another save.
        /// </summary>
        public void SetFlags(InfoModalFlags flags)
        {
            this.flags = flags;
            Serializer.SerializeObjectDataContract(this.flags, filePath);
        }

        private void ValidateOrCreateDefault()
        {
            // Unlike the other settings classes here, this all-true default is saved at once, so
            // the file exists after the first construction.
            if (flags == null)
            {
                flags = new InfoModalFlags()
                {
                    ShowCreatePolicyTutorial = true,
                    ShowEditPolicyTutorial = true,
                    ShowManagePoliciesTutorial = true,
                    ShowWarningForBlacklist = true,
                    ShowWarningForDefaultPolicy = true,
                    ShowWarningForWhitelist = true,
                    ShowWarningForProxyAuthOff = true,
                    HideDisabledPolicies = true
                };
                Serializer.SerializeObjectDataContract(flags, filePath);
            }
        }
    }
}
