/*
 * Exposes predefined and custom file types, and the scanning file categories, from the
 * FileTypeSettings service to the UI. Each public method opens its own
 * FileTypeSettingsServiceClient, makes one remote call and closes it. On any exception the client
 * is aborted and the exception rethrown, so no state survives between calls. Two private
 * converters translate between the service's FileType and the model CustomFileType: the list reads
 * go through ConvertToCustomFileTypes, and AddOrUpdateCustomFileType goes through
 * ConvertToFileType.
 */
using LANDETRO.WebMonitor.UI.Services.FileTypeSettings;
using LANDETRO.WebMonitor.UI.Services.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LANDETRO.WebMonitor.UI.Services
{
    public class FileTypeSettingsService
    {
        [Common.Attributes.Profile]
        public virtual IEnumerable<CustomFileType> GetAvailablePredefinedFileTypes()
        {
            FileTypeSettingsServiceClient fileTypeSettingsServiceClient = new FileTypeSettingsServiceClient();
            
            try
            {
                fileTypeSettingsServiceClient.Open();

                var fileTypes = fileTypeSettingsServiceClient.ListAvailablePredefinedFileTypes();

                fileTypeSettingsServiceClient.Close();


                // The list is fetched before Close, but ConvertToCustomFileTypes is deferred. The
                // CustomFileType objects are therefore built only when the caller enumerates the
                // result, after the client is closed.
                return ConvertToCustomFileTypes(fileTypes);
            }
            catch(Exception ex)
            {
                fileTypeSettingsServiceClient.Abort();

                throw;
            }
        }

        [Common.Attributes.Profile]
        public virtual FileTypeCategoryList GetScanningFileCategories()
        {
            FileTypeSettingsServiceClient fileTypeSettingsServiceClient = new FileTypeSettingsServiceClient();
            
            try
            {
                fileTypeSettingsServiceClient.Open();

                var fileCategories = fileTypeSettingsServiceClient.GetScanningFileCategories();

                fileTypeSettingsServiceClient.Close();

                // Returned as the service's own FileTypeCategoryList, with no conversion to a
                // model type.
                return fileCategories;
            }
            catch(Exception ex)
            {
                fileTypeSettingsServiceClient.Abort();

                throw;
            }
        }

        [Common.Attributes.Profile]
        public virtual void AddOrUpdateCustomFileType(CustomFileType fileType)
        {
            FileTypeSettingsServiceClient fileTypeSettingsServiceClient = new FileTypeSettingsServiceClient();
            
            try
            {
                fileTypeSettingsServiceClient.Open();

                // ConvertToFileType trims its input, so a null Description or MimeTypeReported
                // throws before the remote call and ends in Abort.
                fileTypeSettingsServiceClient.AddOrUpdateCustomFileType(ConvertToFileType(fileType));

                fileTypeSettingsServiceClient.Close();
            }
            catch(Exception ex)
            {
                fileTypeSettingsServiceClient.Abort();

                throw;
            }
        }

        [Common.Attributes.Profile]
        public virtual IEnumerable<CustomFileType> GetCustomFileTypes()
        {
            FileTypeSettingsServiceClient fileTypeSettingsServiceClient = new FileTypeSettingsServiceClient();
            
            try
            {
                fileTypeSettingsServiceClient.Open();

                var fileTypes = fileTypeSettingsServiceClient.GetCustomFileTypes();
               
                fileTypeSettingsServiceClient.Close();

                // Same deferred conversion as GetAvailablePredefinedFileTypes.
                return ConvertToCustomFileTypes(fileTypes);
            }
            catch(Exception ex)
            {
                fileTypeSettingsServiceClient.Abort();

                throw;
            }
        }

        [Common.Attributes.Profile]
        public virtual CustomFileType GetCustomFileType(int id)
        {
            FileTypeSettingsServiceClient fileTypeSettingsServiceClient = new FileTypeSettingsServiceClient();
            
            try
            {
                fileTypeSettingsServiceClient.Open();

                var customType = fileTypeSettingsServiceClient.GetCustomFileType(id);

                fileTypeSettingsServiceClient.Close();

                // Only Name, Description and ID are copied. MimeTypeReported is left unset here,
                // unlike the list reads, which include it.
                return new CustomFileType
                {
                    Name = customType.Name,
                    Description = customType.Description,
                    ID = customType.ID
                };
            }
            catch(Exception ex)
            {
                fileTypeSettingsServiceClient.Abort();

                throw;
            }
        }

        [Common.Attributes.Profile]
        public virtual void DeleteCustomFileType(int id)
        {
            FileTypeSettingsServiceClient fileTypeSettingsServiceClient = new FileTypeSettingsServiceClient();

            try
            {
                fileTypeSettingsServiceClient.Open();
                fileTypeSettingsServiceClient.DeleteCustomFileType(id);
                fileTypeSettingsServiceClient.Close();

            }
            catch(Exception ex)
            {
                fileTypeSettingsServiceClient.Abort();

                throw;
            }
        }

        /// <summary>
        /// Uses LINQ Select, which checks for a null source immediately and throws
        /// ArgumentNullException. The mapping itself runs lazily, and each enumeration of the
        /// result creates new CustomFileType objects.
        /// </summary>
        private IEnumerable<CustomFileType> ConvertToCustomFileTypes(IEnumerable<FileType> customFileType)
        {
            return customFileType.Select(cft => new CustomFileType
            {
                ID = cft.ID,
                Name = cft.Name,
                Description = cft.Description,
                MimeTypeReported = cft.MimeTypeReported
            });
        }

        /// <summary>
        /// Builds the service FileType from the model, trimming the text fields, so " text/plain "
        /// becomes "text/plain". DetectedMimeTypes starts empty, and DeclaredMimeTypes holds the
        /// single MimeTypeReported value without trimming.
        /// </summary>
        private FileType ConvertToFileType(CustomFileType customFileType)
        {
            return new FileType
            {
                ID = customFileType.ID,
                Name = customFileType.MimeTypeReported.Trim(),
                Description = customFileType.Description.Trim(),
                MimeTypeReported = customFileType.MimeTypeReported.Trim(),
                DetectedMimeTypes = new DetectedMimeTypes(),
                DeclaredMimeTypes = new DeclaredMimeTypes() { customFileType.MimeTypeReported }
                
            };
        }
    }

}
