/*
 * Launches the given file hidden, through the shell, with its own folder as the working directory;
 * the call returns once the process starts and does not wait for it to exit.
 */
using System.Diagnostics;
using System.IO;

namespace BeldaTia.AutoUpdate
{
    class PatchesHandler
    {
        public PatchesHandler()
        {

        }

        public void StartPatchManager(string filePath)
        {
            using (Process process = new Process())
            {
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.FileName = filePath;
                process.StartInfo.WorkingDirectory = new FileInfo(filePath).DirectoryName;
                process.Start();
            }
        }
    }
}
