/*
 * Reads and resets three version counters kept in an ini file inside the extension folder, under
 * the versiononfo section with the keys c1version, c2version and c3version. Reads and resets share
 * one lock and open the file anew each time.
 */
using System;
using System.IO;
using BeldaTia.ExtensionsController.Properties;
using BeldaTia.Common.Utils;
using System.Diagnostics;

namespace BeldaTia.ExtensionsController
{ 
    class ExtensionFileVersionIncAv2 : ExtensionVersion
    {
        object fileLock;
        string versionFile;
        VersionInfo versionInfo;

        public ExtensionFileVersionIncAv2(string extensionFolderPath, string versionFileName)
        {
            versionInfo = new VersionInfo();
            fileLock = new object();
            versionFile = Path.Combine(extensionFolderPath, versionFileName);

            Log.Trace.TraceEvent(TraceEventType.Information, 0, "parsing extension version file: {0}", versionFile);
        }

        public VersionInfo GetCurrentVersion()
        {
            lock (fileLock)
            {
                IniFile file = new IniFile(versionFile);
                string version1String = file.Read("versiononfo", "c1version");
                string version2String = file.Read("versiononfo", "c2version");
                string version3String = file.Read("versiononfo", "c3version");
                // TryParse writes zero into any counter whose value is missing or not a number, so
                // a bad entry reads as version 0 instead of failing. The version field is never
                // set here and stays 0.
                ulong.TryParse(version1String, out versionInfo.c1version);
                ulong.TryParse(version2String, out versionInfo.c2version);
                ulong.TryParse(version3String, out versionInfo.c3version);
                return versionInfo;                
            }
        }

        public void InvalidateCurrentVersion()
        {
            lock (fileLock)
            {
                IniFile file = new IniFile(versionFile);
                file.Write("versiononfo", "c1version", "0");
                file.Write("versiononfo", "c2version", "0");
                file.Write("versiononfo", "c3version", "0");
            }
        }

        public string GetVersionFile()
        {
            return versionFile;
        }

        public void UpdateComplete()
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Extension update complete: {0}", versionFile);
        }
    }

    /// <summary>
    /// Holds version numbers: ExtensionFileVersion fills version, and ExtensionFileVersionIncAv2
    /// fills the three c counters.
    /// </summary>
    public class VersionInfo
    {
        public UInt64 version;
        public UInt64 c1version;
        public UInt64 c2version;
        public UInt64 c3version;
    }
}
