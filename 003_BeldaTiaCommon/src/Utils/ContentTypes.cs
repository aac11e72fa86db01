/*
 * Maps numeric content-type codes and type names to a fixed list of canonical type names, and
 * turns older, longer descriptive names into those canonical names. Lookups by code and by name
 * both fall back to the last list entry when nothing matches. The old-name conversion instead
 * returns its input unchanged when nothing matches.
 */
using System;
using System.Linq;
namespace BeldaTia.Common.Utils
{
    public class ContentTypes
    {
        /// <summary>
        /// An entry's position is the numeric code read by ParseRealType(int). The last entry is
        /// the fallback for unmatched codes and names, so appending an entry changes that fallback.
        /// </summary>
        private static string[] realFileTypes =
        {"unknown", //0
		"html", //1
        "jpg", //2
        "gif", //3
        "flash", //4
        "css", //5
        "xml", //6
        "javascript", //7
        "zip", //8
        "executable", //9
        "rar", //10
        "doc", //11
        "msexcel", //12 - err, this would be excell ;-)
        "mspowerpoint ppt", //13
        "ms package", //14
        "mp3", //15
        "mspowerpoint ppt", //16
        "pdf", //17
        "jar", //18
        "cab", //19
        "gzip", //20
        "wmf", //21
        "png", //22
        "mpeg", //23
        "animated cursor", //24
        "flash video", //25
        "unknown attachment", //26
        "MSN In", //27
        "MSN Out", //28
        "MSN File-In", //29
        "MSN File-Out", //30
        "MSN", //31
        "Silverlight", //32 
        "unknown attachment", //33
    };

        public static string ParseRealType(int realCode)
        {
            // Negative or too-large codes, such as -1 or 34, map to the last entry, "unknown
            // attachment".
            if (realCode < 0 || realCode >= realFileTypes.Length)
            {
                return realFileTypes[realFileTypes.Length - 1];
            }
            else
            {
                return realFileTypes[realCode];
            }
        }

        public static string ParseRealType(string realType)
        {
            // Pairs each name with its index and keeps the indexes whose name equals realType
            // under a current-culture, case-sensitive comparison.
            var matchIndexes =
                from item in realFileTypes.Select((item, index) => new { Name = item, Index = index })
                where string.Compare(item.Name, realType, StringComparison.CurrentCulture) == 0
                select item.Index;

            // The first match wins, so a name listed twice resolves to its first index, though the
            // returned string is the same. No match, such as "Html" or null, yields the last
            // entry.
            return realFileTypes[matchIndexes.Count() > 0 ? matchIndexes.First() : realFileTypes.Length - 1];
        }

        //Returns the new file type name for the old (before 04.08.2011) ones.
        public static string ConvertFromOldFormatRealTypeName(string oldName)
        {
            //First check if the name is in the his current format, which means it already is the updated value
            foreach (string curType in realFileTypes)
            {
                // A case-insensitive exact match returns the stored spelling, so "PDF" becomes
                // "pdf". oldName must be non-null because ToLower is called on it.
                if (curType.ToLower().CompareTo(oldName.ToLower()) == 0)
                {
                    return curType;
                }
            }

            // The remaining checks run in order and the first hit wins. Broad Contains tests like
            // "jpg" or "xml" therefore beat later ones: a name containing both "xml" and "excel"
            // becomes "xml".
            if (oldName.ToLower().CompareTo("java script") == 0)
            {
                return "javascript";
            }
            if (oldName.ToLower().Contains("jpg"))
            {
                return "jpg";
            }
            if (oldName.ToLower().Contains("gif"))
            {
                return "gif";
            }
            if (oldName.ToLower().CompareTo("all other files") == 0)
            {
                return "unknown";
            }
            if (oldName.ToLower().Contains("xml"))
            {
                return "xml";
            }
            if (oldName.ToLower().CompareTo("rar archive") == 0)
            {
                return "rar";
            }
            if (oldName.ToLower().CompareTo("word .doc") == 0)
            {
                return "doc";
            }
            if (oldName.ToLower().Contains("excel"))
            {
                return "msexcel";
            }
            if (oldName.ToLower().Contains("powerpoint"))
            {
                return "mspowerpoint ppt";
            }
            if (oldName.ToLower().CompareTo("ms-package .msi") == 0)
            {
                return "ms package";
            }
            if (oldName.ToLower().Contains("mp3"))
            {
                return "mp3";
            }
            if (oldName.ToLower().CompareTo("pdf document") == 0)
            {
                return "pdf";
            }
            // Substring pairs narrow the later matches; for example, "Java .jar" needs both "java"
            // and "jar".
            if (oldName.ToLower().Contains("java") && oldName.ToLower().Contains("jar"))
            {
                return "jar";
            }
            if (oldName.ToLower().Contains("cab") && oldName.ToLower().Contains("archives"))
            {
                return "cab";
            }
            if (oldName.ToLower().Contains("gzip") && oldName.ToLower().Contains("archive"))
            {
                return "gzip";
            }
            if (oldName.ToLower().Contains("wmf") && oldName.ToLower().Contains("image"))
            {
                return "wmf";
            }
            if (oldName.ToLower().Contains("png") && oldName.ToLower().Contains("image"))
            {
                return "png";
            }

            if (oldName.ToLower().Contains("mpeg") && oldName.ToLower().Contains("video"))
            {
                return "mpeg";
            }
            if (oldName.ToLower().Contains("animated cursor"))
            {
                return "animated cursor";
            }
            // This check runs after the mpeg test, so a name containing "mpeg" and "video"
            // resolves to "mpeg" even if it also mentions flash.
            if (oldName.ToLower().Contains("flash") && oldName.ToLower().Contains("video"))
            {
                return "flash video";
            }
            // Names that pass every check fall through and are returned as given, with their
            // casing kept.
            if (oldName.ToLower().Contains("unknown attachment"))
            {
                return "unknown attachment";
            }

            //If the name is not in the known names, return it as is...
            return oldName;

        }
    }
}
