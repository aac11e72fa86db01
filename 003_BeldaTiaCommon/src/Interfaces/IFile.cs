using System.Text;

namespace BeldaTia.Common.Interfaces
{
	/// <summary>
	/// A wrapper interface around System.IO.File class. Used for mocking in Unit Tests.
	/// </summary>
	public interface IFile
	{
		/// <summary>
		/// Reads all the text from the file given the provided path and text encoding
		/// </summary>
		/// <param name="path">The file path</param>
		/// <param name="encoding">Text encoding</param>
		/// <returns>File text</returns>
		string ReadAllText(string path, Encoding encoding);
		/// <summary>
		/// Writes all the bytes in the specified file path
		/// </summary>
		/// <param name="path">The file path</param>
		/// <param name="bytes">The data</param>
		void WriteAllBytes(string path, byte[] bytes);
		/// <summary>
		/// Deletes the file in the specified path
		/// </summary>
		/// <param name="path">The file path</param>
		void Delete(string path);
		/// <summary>
		/// Determines if a file exists
		/// </summary>
		/// <param name="path">The file path</param>
		/// <returns>True if the file exists, false otherwise</returns>
		bool Exists(string path);
	}
}
