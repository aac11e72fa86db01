using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    /// <summary>
    /// This interface represents the basic communication contract with
    /// the local settings service.
    /// </summary>
    public interface CustomFileTypesSettings
    {
        /// <summary>
        /// This function will add or update a file type.
        /// The custom file type should always have an ID, through
        /// this ID it is determined if it is an addition or update
        /// </summary>
        /// <param name="update">The custom file type that should be added or updated</param>
        void AddOrUpdateFileType(FileType update);

        /// <summary>
        /// This function will delete a FileType by id
        /// </summary>
        /// <param name="id">The id of the FileType to be deleted</param>
        void DeleteFileType(int id);

        /// <summary>
        /// Retrieves a list of file types.
        /// </summary>
        IEnumerable<FileType> GetAvailableFileTypes();

        /// <summary>
        /// Get a single file type
        /// </summary>
        /// <param name="id">The id of the file type</param>
        /// <returns>File type</returns>
        FileType GetFileType(int id);
    }
}
