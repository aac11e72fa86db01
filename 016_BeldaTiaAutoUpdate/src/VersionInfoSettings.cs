/*
 * Converts version files to and from objects by reflection: reading creates a T and, for each
 * non-blank line, sets the public property named before '=' (any case) from the text after it,
 * converted with the invariant culture; writing emits one name=value line per public property.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace BeldaTia.AutoUpdate
{
    /// <summary>
    /// Reads and writes version files: one "name=value" line per member of the version info; the
    /// anti-phishing server's version file holds only its version number.
    /// </summary>
    public static class VersionInfoSettings
    {
        public static T ReadVersionInfo<T>(string path, bool isAPhVersionInfo)
        {
            T versionInfo = Activator.CreateInstance<T>();
            foreach (var line in File.ReadAllLines(path).Where(l => l.Trim().Length > 0))
            {
                // In anti-phishing mode each line is the Version value, so the last line wins;
                // otherwise the split at the first '=' keeps base64 padding, e.g. "Md5=ab==" gives
                // "ab==".
                var parts = isAPhVersionInfo ? new[] { "Version", line } : line.Split(new[] { '=' }, 2);
                var property = typeof(T).GetProperty(parts[0].Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                // Lines without '=' or naming no property are skipped.
                if (parts.Length == 2 && property != null)
                {
                    property.SetValue(versionInfo, Convert.ChangeType(parts[1].Trim(), property.PropertyType, CultureInfo.InvariantCulture), null);
                }
            }
            return versionInfo;
        }

        public static void WriteVersionInfoToFile<T>(T versionInfo, string path)
        {
            File.WriteAllLines(path, typeof(T).GetProperties().Select(p => string.Format(CultureInfo.InvariantCulture, "{0}={1}", p.Name, p.GetValue(versionInfo, null))));
        }
    }
}
