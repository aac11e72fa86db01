/*
 * Exposes the file type catalog read from FileTypes.xml in the application data folder.
 * ScanningFileCategories deserializes the catalog on first access and caches it for the shared MEF
 * instance. Listing flattens its categories into one sequence.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof (IFileTypesSettings))]
    class FileTypesSettings: IFileTypesSettings
    {
        /// <summary>
        /// MEF supplies the general settings here; they are needed later to locate the data folder.
        /// </summary>
        [ImportingConstructor]
        public FileTypesSettings(IGeneralSettings generalSettings)
        {
            this.GeneralSettings = generalSettings;
        }

        private IGeneralSettings GeneralSettings { get; set; }

        private FileTypeCategoryList fileCategoriesInstance;
        public FileTypeCategoryList ScanningFileCategories
        {
            get
            {
                if (this.fileCategoriesInstance == null)
                {
                    DataContractSerializerUtility<FileTypeCategoryList> serializer =
                        new DataContractSerializerUtility<FileTypeCategoryList>();

                    this.fileCategoriesInstance =
                        serializer.Deserialize(Path.Combine(this.GeneralSettings.GetApplicationDataPath(),
                                                            "FileTypes.xml"));
                }

                return this.fileCategoriesInstance;
            }
        }

        #region IFileTypesSettings Members
        public IEnumerable<FileType> ListAvailableFileTypes()
        {
            FileTypeCategoryList fileTypes = this.ScanningFileCategories;
            List<FileType> types = new List<FileType>();
            
            // Types are appended category by category, in catalog order; a type that sits in two
            // categories appears twice.
            foreach( FileTypeCategory category in fileTypes.CategoriesList )
            {
                types.AddRange(category.FileTypes);
            }

            return types;
        }

        public int GetUnknownFileTypeId()
        {
            // A fixed value, not read from the catalog.
            return 0;
        }
        #endregion
    }
}
