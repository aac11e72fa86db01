using System.Collections.Generic;
using System.IO;

namespace BeldaTia.Common.Interfaces
{
	/// <summary>
	/// A wrapper interface around System.IO.Directory class. Used for mocking in Unit Tests.
	/// </summary>
	public interface IDirectory
	{
		/// <summary>
		/// Gets the file paths in the specified directory 
		/// </summary>
		/// <param name="path">The directory path</param>
		/// <param name="searchPattern">Search pattern</param>
		/// <param name="searchOption">Determines how to run the search: on all subdirectories too or only on the current directory</param>
		/// <returns>Collection of file paths</returns>
		IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption);
		/// <summary>
		/// Determines if a directory path exists
		/// </summary>
		/// <param name="path">The directory path</param>
		/// <returns>True if the directory exists</returns>
		bool Exists(string path);
		/// <summary>
		/// Creates a new directory in the specified path
		/// </summary>
		/// <param name="path">The directory path</param>
		/// <returns>The created directory information</returns>
		DirectoryInfo CreateDirectory(string path);
	}
}
