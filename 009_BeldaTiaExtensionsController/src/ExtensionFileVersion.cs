/*
 * Reads and resets an extension's version in a text file of key=value lines inside the extension
 * folder. GetCurrentVersion reads the value under the key named by the VersionId setting and
 * strips its dots to form one number. InvalidateCurrentVersion rewrites every line whose key is
 * exactly version to version=0. Both methods hold the same lock, so a read never overlaps a
 * rewrite from this object, and each call opens and closes the file anew.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BeldaTia.ExtensionsController.Properties;

namespace BeldaTia.ExtensionsController
{
    class ExtensionFileVersion : ExtensionVersion
    {
        /// <summary>
        /// GetCurrentVersion overwrites this object's version field and returns the same object
        /// every time, so a caller holding it sees the next read's value.
        /// </summary>
        VersionInfo versionInfo;
        object versionFileLock;
        string versionFile;

        string VersionId
        {
            get
            {
                return Settings.Default.VersionId;
            }
        }

        public ExtensionFileVersion(string extensionFolderPath, string versionFileName)
        {
            versionInfo = new VersionInfo();
            versionFileLock = new object();
            versionFile = Path.Combine(extensionFolderPath, versionFileName);


            Log.Trace.TraceEvent(TraceEventType.Information, 0, "parsing extension version file: {0}", versionFile);
        }

        public VersionInfo GetCurrentVersion()
        {
            lock (versionFileLock)
            {
                versionInfo.version = ExtractCurrentVersion();
                return versionInfo;
            }
        }

        public void UpdateComplete()
        {

        }

        ulong ExtractCurrentVersion()
        {
            // A missing file reads as version zero rather than an error.
            if (!File.Exists(versionFile))
            {
                return 0;
            }

            StreamReader reader = null;
            FileStream fileStream = null;
            try
            {
                fileStream = File.Open(versionFile, FileMode.Open);
                reader = new StreamReader(fileStream);
                string versionValue = GetVersionValueFromFile(reader);
                return ConvertVersionString(versionValue);
            }
            finally
            {
                // Disposing the StreamReader also closes the underlying stream, so the stream is
                // disposed directly only when the reader was never created.
                if (reader != null)
                {
                    reader.Dispose();
                }
                else if (fileStream != null)
                {
                    fileStream.Dispose();
                }
            }
        }

        public void InvalidateCurrentVersion()
        {
            lock (versionFileLock)
            {
                // The whole file is read into memory first and then rewritten in place with
                // Truncate. A missing file makes File.Open throw FileNotFoundException before
                // anything is written.
                List<string> fileLines = new List<string>();
                GetModifiedFileLines(fileLines);
                ReWriteConfigFileLines(fileLines);
            }
        }

        public string GetVersionFile()
        {
            return versionFile;
        }

        void GetModifiedFileLines(List<string> fileLines)
        {
            FileStream fs = null;
            StreamReader reader = null;

            try
            {
                fs = File.Open(Path.Combine(versionFile), FileMode.Open);
                reader = new StreamReader(fs);
                string line = reader.ReadLine();
                while (line != null)
                {
                    fileLines.Add(ModifyLineIfValueFound(line, "version", "0"));

                    line = reader.ReadLine();
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
                else if (fs != null)
                {
                    fs.Dispose();
                }
            }
        }

        void ReWriteConfigFileLines(List<string> fileLines)
        {
            FileStream fileStream = null;
            StreamWriter writer = null;

            try
            {
                fileStream = File.Open(versionFile, FileMode.Truncate);
                writer = new StreamWriter(fileStream);

                foreach (string line in fileLines)
                {
                    writer.WriteLine(line);
                }
            }
            finally
            {
                if (writer != null)
                {
                    writer.Dispose();
                }
                else if (fileStream != null)
                {
                    fileStream.Dispose();
                }
            }
        }

        string GetVersionValueFromFile(StreamReader reader)
        {
            string line = reader.ReadLine();

            while (line != null)
            {
                // Only lines containing '=' are split. The key must match VersionId ignoring case,
                // and the text between the first and second '=' is returned.
                if (line.Contains('='))
                {
                    string[] idValue = line.Split('=');

                    if (string.Equals(idValue[0], VersionId, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return idValue[1];
                    }
                }

                line = reader.ReadLine();
            }

            return string.Empty;
        }

        ulong ConvertVersionString(string value)
        {
            // Dots are removed, not treated as separators: 1.2.3 becomes 123 and is parsed as a
            // decimal ulong.
            string realValue = value.Replace(".", "");
            return ulong.Parse(realValue);
        }

        string ModifyLineIfValueFound(string line, string expectedId, string newValue)
        {
            if (IsValueFound(line, expectedId))
            {
                return string.Format("{0}={1}", expectedId, newValue);
            }

            return line;
        }

        bool IsValueFound(string line, string expectedId)
        {
            string[] parts = line.Split('=');

            // Unlike the read path, this match is case-sensitive and needs the key exactly as
            // given, with no surrounding spaces.
            return (parts.Length > 1 && parts[0].Equals(expectedId));
        }
    }
}
