/*
 * Declares an internal WCF contract for file type settings. It lists predefined types and scanning
 * categories, and creates, reads and deletes custom file types, which are addressed by integer id.
 */
using System.Collections.Generic;
using System.ServiceModel;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    [ServiceContract]
    internal interface IFileTypeSettingsService
    {
        [OperationContract]
        IEnumerable<FileType> ListAvailablePredefinedFileTypes();

        [OperationContract]
        FileTypeCategoryList GetScanningFileCategories();

        [OperationContract]
        void AddOrUpdateCustomFileType(FileType fileType);

        [OperationContract]
        IEnumerable<FileType> GetCustomFileTypes();

        [OperationContract]
        FileType GetCustomFileType(int id);

        [OperationContract]
        void DeleteCustomFileType(int id);
    }
}
