namespace BeldaTia.Common.SystemWrappers
{
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Text;

    using BeldaTia.Common.Interfaces;

    /// <summary>
    /// Pass-through to System.IO.File, exported under IFile through MEF. There are no added checks,
    /// so exceptions are exactly those File raises.
    /// </summary>
    [Export(typeof(IFile))]
    public class FileWrapper : IFile
    {
        /// <summary>
        /// This method is a simple wrapper for the File.ReadAllText
        /// </summary>
        /// <param name="path">
        /// The path from which to load the text
        /// </param>
        /// <param name="encoding">
        /// The file encoding to use
        /// </param>
        /// <returns>
        /// A string containing the text of the file
        /// </returns>
        public string ReadAllText(string path, Encoding encoding)
        {
            return File.ReadAllText(path, encoding);
        }

        /// <summary>
        /// This method is a simple wrapper for the File.WriteAllBytes method
        /// </summary>
        /// <param name="path">
        /// The path to the file to write
        /// </param>
        /// <param name="bytes">
        /// The array of bytes to write to the file
        /// </param>
        public void WriteAllBytes(string path, byte[] bytes)
        {
            // Creates the file or replaces its entire contents.
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// This method is a simple wrapper for the File.Delete method
        /// </summary>
        /// <param name="path">
        /// The path to the file to delete
        /// </param>
        public void Delete(string path)
        {
            // File.Delete does not throw when the file does not exist.
            File.Delete(path);
        }

        /// <summary>
        /// This method is a simple wrapper for the File.Exists method
        /// </summary>
        /// <param name="path">
        /// The path to the file to check for existence
        /// </param>
        /// <returns>
        /// Whether the path exists or not
        /// </returns>
        public bool Exists(string path)
        {
            return File.Exists(path);
        }
    }
}
