/*
 * Loads the site category mapping once, in the constructor, from Data\SiteCategoryMapping.xml
 * under the application path, and keeps it in memory as a list of CategoryMapping entries. Each
 * Mapping element is checked by Helper.ValidateMappingXml. Its comma-separated NetStarId text is
 * then parsed into integers, and only elements with at least one valid integer are kept. Bad
 * entries are logged and skipped rather than thrown. The two indexers and CategoryMappings read
 * that list only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    [Export(typeof(ISiteCategoryMapping))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SiteCategoryMapping : ISiteCategoryMapping
    {
        internal static class Helper
        {
            /// <summary>
            /// Rejects a null element or an empty NetStarId or WebGradeName. WebGradeId is an int
            /// attribute and is not checked here.
            /// </summary>
            internal static bool ValidateMappingXml(MappingXml mapping) 
            {
                if (mapping == null)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Null mapping object reference.");
                    return false;
                }
                if (string.IsNullOrEmpty(mapping.NetStarId))
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Invalid mapping NetStarId attribute: value null or empty.");
                    return false;
                }
                if (string.IsNullOrEmpty(mapping.WebGradeName))
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Invalid mapping WebGradeName attribute: value null or empty.");
                    return false;
                }
                return true;
            }

            internal static List<int> ConvertNetStarIdsString(string netStarIds)
            {
                if (netStarIds == null || string.IsNullOrEmpty(netStarIds))
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Invalid mapping NetStarId attribute: value null or empty.");
                    return null;
                }
                // Spaces are removed and empty pieces are dropped, so " 12, 7,,x " becomes
                // ["12","7","x"]. The loop then gives [12, 7] and logs "x".
                string[] netstarArray = netStarIds.Replace(" ", string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Input made only of commas and spaces, such as " , ", ends up here with no
                // pieces.
                if (netstarArray.Length == 0)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Invalid mapping NetStarId attribute: value null or empty.");
                    return null;
                }
                List<int> convertedIds = new List<int>();
                foreach (string netStarId in netstarArray)
                {
                    int convertedId;
                    if (!int.TryParse(netStarId, out convertedId))
                    {
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Invalid mapping NetStarId attribute: '{0}' is not an integer value.", netStarId);
                        continue;
                    }
                    convertedIds.Add(convertedId);
                }
                // This can be an empty list when no piece parses, and the constructor treats that
                // the same as null.
                return convertedIds;
            }

            internal static string FilePath
            {
                get
                {
                    // Each read of this property builds a new GeneralSettings and checks the disk
                    // again. A missing file is only logged, and the path is still returned.
                    var settings = new GeneralSettings();
                    var appPath = settings.GetApplicationPath();
                    var filePath = Path.Combine(appPath, "Data", "SiteCategoryMapping.xml");
                    if (!File.Exists(filePath))
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, "{0} file not found", filePath);
                    return filePath;
                }
            }
        }

        [Serializable]
        public class MappingXml
        {
            [System.Xml.Serialization.XmlAttribute]
            public int WebGradeId;
            [System.Xml.Serialization.XmlAttribute]
            public string NetStarId;
            [System.Xml.Serialization.XmlAttribute]
            public string WebGradeName;
        }

        [Serializable()]
        [System.Xml.Serialization.XmlRootAttribute("CategoryMapping")]
        public class CategoryMappingsXml
        {
            [System.Xml.Serialization.XmlElement("Mapping")]
            public MappingXml[] CategoryMappings;
        }

        private readonly List<CategoryMapping> mappings = new List<CategoryMapping>();
        public SiteCategoryMapping()
        {
            CategoryMappingsXml mappingsXml = (CategoryMappingsXml)Serializer.DeserializeObject(Helper.FilePath, typeof(CategoryMappingsXml));
            // With no document or no Mapping elements, the constructor returns early and the list
            // stays empty.
            if (mappingsXml == null || mappingsXml.CategoryMappings == null)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "No valid xml mapping found in file: {0}", Helper.FilePath);
                return;
            }
            foreach (var map in mappingsXml.CategoryMappings)
            {
                if (Helper.ValidateMappingXml(map))
                {
                    var netstarListIds = Helper.ConvertNetStarIdsString(map.NetStarId);
                    if (netstarListIds == null || netstarListIds.Count == 0)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Invalid mapping NetStarId attribute: no valid integer or integers found.");
                        continue;
                    }
                    // Entries are appended in file order, and duplicate ids or names are not
                    // merged.
                    mappings.Add(new CategoryMapping(map.WebGradeId, netstarListIds, map.WebGradeName));
                }
            }
        }

        public IReadOnlyCollection<CategoryMapping> CategoryMappings
        {
            get 
            {
                // The wrapper is read-only for callers but reflects the live list.
                return mappings.AsReadOnly();
            }
        }

        public CategoryMapping this[string webGradeCategoryName] 
        {
            get
            {
                // Uses ordinal, case-sensitive string equality. It returns the first match, or
                // null when no name matches.
                return mappings.FirstOrDefault(m => m.WebGradeName == webGradeCategoryName);
            }
        }
        public CategoryMapping this[int webGradeCategoryId]
        {
            get
            {
                // Returns the first entry with this id, or null if there is none.
                return mappings.FirstOrDefault(m => m.WebGradeId == webGradeCategoryId);
            }
        }
    }
}
