using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.IO;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Keeps the custom file types in memory, guarded by a lock, and writes the whole list to disk
    /// after every change.
    /// </summary>
    [Export(typeof(BeldaTia.Common.Interfaces.CustomFileTypesSettings))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    internal class CustomFileTypesSettings : BeldaTia.Common.Interfaces.CustomFileTypesSettings
    {
        IGeneralSettings GeneralSettings { get; set; }
        IFileTypesSettings PredefinedFileTypes { get; set; }

        [ImportingConstructor]
        public CustomFileTypesSettings(IGeneralSettings generalSettings, IFileTypesSettings predefinedFileTypes)
        {
            this.GeneralSettings = generalSettings;
            this.customFileTypesFilePath = Path.Combine(generalSettings.GetApplicationDataPath(), "CustomFileTypes.xml");
            this.customFileTypesLock = new object();
            this.PredefinedFileTypes = predefinedFileTypes;
            this.customFileTypes = GetStoredCustomFileTypes();
        }

        /// <summary>
        /// Returns a copy of the list taken under the lock, so callers can iterate it while other
        /// threads may modify the list.
        /// </summary>
        public IEnumerable<FileType> GetAvailableFileTypes()
        {
            lock (customFileTypesLock)
            {
                return customFileTypes.ToList();
            }
        }

        /// <summary>
        /// A matching id updates the entry in place. Otherwise the incoming id is ignored and
        /// replaced with a new one, and the caller's object is changed and kept.
        /// </summary>
        public void AddOrUpdateFileType(FileType fileType)
        {
            lock (customFileTypesLock)
            {
                var ft = customFileTypes.FirstOrDefault(cft => cft.ID == fileType.ID);
                if (ft != null)
                {
                    UpdateFileType(ft, fileType);
                }
                else
                {
                    fileType.ID = GenerateNextId();
                    customFileTypes.Add(fileType);
                }
                StoreCustomFileTypes();
            }
        }

        public FileType GetFileType(int id)
        {
            lock (customFileTypesLock)
            {
                var ft = customFileTypes.FirstOrDefault(cft => cft.ID == id);
                if (ft == null)
                {
                    // Both lookup and delete throw ArgumentOutOfRangeException for an unknown id.
                    throw new ArgumentOutOfRangeException(string.Format("unknown file type id: {0}", id));
                }
                return ft;
            }
        }

        public void DeleteFileType(int id)
        {
            lock (customFileTypesLock)
            {
                var removedEntries = customFileTypes.RemoveAll(ft => ft.ID == id);
                if (removedEntries == 0)
                {
                    throw new ArgumentOutOfRangeException(string.Format("unknown file type id: {0}", id));
                }
                StoreCustomFileTypes();
            }
        }

        /// <summary>
        /// New ids continue above the custom maximum, or above the predefined maximum when there
        /// are no custom types yet, so they never collide with either set.
        /// </summary>
        private int GenerateNextId()
        {
            var id = 0;
            if (customFileTypes.Count != 0)
            {
                id = GetNextIdFromCustomFileTypes();
            }
            else
            {
                id = GetNextIdFromPredefinedFileTypes();
            }
            return id;
        }

        /// <summary>
        /// This method uses the highest id from the custom file types,
        /// and returns a value that wasn't in use.
        /// Useful for cases in which a file was deleted from the list.
        /// </summary>
        /// <returns>The next id that can be used for a new file type.</returns>
        private int GetNextIdFromCustomFileTypes()
        {
            int id = 0;
            // Max plus one, for example ids {101, 105} give 106. Gaps left by deletions are never
            // reused.
            id = customFileTypes.Max(ft => ft.ID);
            id += 1;
            return id;
        }

        /// <summary>
        /// This method uses the highest id from the predefined file types list.,
        /// and increments the value. This is done because some old configuration
        /// files may not contain any file types in the CustomFileTypes configuration
        /// file.
        /// </summary>
        /// <returns>The next id that can be used for a new file type.</returns>
        private int GetNextIdFromPredefinedFileTypes()
        {
            int id = 0;
            var fileTypes = this.PredefinedFileTypes.ListAvailableFileTypes();
            // Max throws if the predefined list is empty.
            id = fileTypes.Max(ft => ft.ID);
            id += 1;
            return id;
        }

        /// <summary>
        /// Copies every field except the id, so the id of a stored entry never changes.
        /// </summary>
        private void UpdateFileType(FileType existingFileType, FileType updatedFileType)
        {
            existingFileType.Extensions = updatedFileType.Extensions;
            existingFileType.DeclaredMimeTypes = updatedFileType.DeclaredMimeTypes;
            existingFileType.Description = updatedFileType.Description;
            existingFileType.DetectedMimeTypes = updatedFileType.DetectedMimeTypes;
            existingFileType.MimeTypeReported = updatedFileType.MimeTypeReported;
            existingFileType.Name = updatedFileType.Name;
        }

        private List<FileType> GetStoredCustomFileTypes()
        {
            var dataContractSerializer = new DataContractSerializerUtility<FileTypesList>();
            var customFileTypes = new List<FileType>();
            // With no file on disk the service starts with an empty list.
            if (File.Exists(customFileTypesFilePath))
            {
                customFileTypes.AddRange((dataContractSerializer.Deserialize(customFileTypesFilePath).FileTypeList));
            }
            return customFileTypes;
        }

        private void StoreCustomFileTypes()
        {
            var dataContractSerializer = new DataContractSerializerUtility<FileTypesList>();
            dataContractSerializer.Serialize(new FileTypesList() { FileTypeList = customFileTypes }, customFileTypesFilePath);
        }

        private string customFileTypesFilePath;
        private System.Collections.Generic.List<BeldaTia.Common.Data.FileType> customFileTypes;
        private object customFileTypesLock;
    }
}
