using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    /// <summary>
    /// Exposes methods for working with file types.
    /// </summary>
    public interface IFileTypesSettings
    {
        /// <summary>
        /// Retrieves a list of file types.
        /// </summary>
        IEnumerable<FileType> ListAvailableFileTypes();

        /// <summary>
        /// Groups the file types into the categories that are scanned.
        /// </summary>
        FileTypeCategoryList ScanningFileCategories { get; }

	    /// <summary>
	    /// Gets the special internal id of the FileType called 'Unknown'
	    /// </summary>
	    int GetUnknownFileTypeId();
    }
}
