/*
 * Reads and writes string values in an INI file at a fixed path, through the Win32 private profile
 * functions.
 */
using System.Text;
using System.ComponentModel.Composition;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Common.Utils
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IIniFile))]
    public class IniFile : IIniFile
    {
        private string filePath;

        public IniFile(string filePath)
        {
            this.filePath = filePath;
        }

        public string Read(string section, string key)
        {
            var sb = new StringBuilder(255);
            // A missing key returns the default passed here. Values longer than the 255-character
            // buffer come back cut short.
            NativeMethods.GetPrivateProfileString(section, key, "", sb, 255, filePath);
            return sb.ToString();
        }

        public void Write(string section, string key, string value)
        {
            NativeMethods.WritePrivateProfileString(section, key, value, filePath);
        }
    }
}
