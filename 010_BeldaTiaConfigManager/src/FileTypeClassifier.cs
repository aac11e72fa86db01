/*
 * Loads the file type groupings once, in the constructor, from Data\FileTypeGroups.xml under the
 * application path. It converts the XML-mapped classes declared at the end into FileTypeCategory
 * objects carrying an ID, a name and a list of file-type IDs. GetFileTypeCategories then hands
 * that list out. A missing file is only logged, and a null deserialization result leaves the list
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using BeldaTia.Common.Data;
using BeldaTia.Common;

namespace BeldaTia.ConfigManager
{
    internal class FileTypeClassifier
    {
        /// <summary>
        /// The path is recomputed on every access. When the file is absent only a warning is
        /// logged, and the path is still returned for the deserializer to handle.
        /// </summary>
        private string FilePath
        {
            get
            {
                var res = Path.Combine(new GeneralSettings().GetApplicationPath(), "Data", "FileTypeGroups.xml");
                if (!File.Exists(res))
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "{0} file not found", res);
                }

                return res;
            }
        }

        private List<FileTypeCategory> classificationInfo;

        public FileTypeClassifier()
        {
            var xmlCategories = (FileTypeCategoriesXML)Serializer.DeserializeObject(FilePath, typeof(FileTypeCategoriesXML));

            // Callers get an empty list rather than null when nothing could be deserialized.
            if (xmlCategories == null)
            {
                classificationInfo = new List<FileTypeCategory>();
                return;
            }

            classificationInfo = new List<FileTypeCategory>();
            foreach (FileTypeCategoryXML xmlCategory in xmlCategories.FileTypeCategories)
            {
                List<FileType> classificationInfoFileTypes = new List<FileType>();
                foreach (FileTypeXML xmlFileType in xmlCategory.FileTypes)
                {
                    // Only the ID of each XML file type is carried over into FileType.
                    FileType classificationInfoFileType = new FileType()
                    {
                        ID = xmlFileType.ID
                    };

                    classificationInfoFileTypes.Add(classificationInfoFileType);
                }

                FileTypeCategory category = new FileTypeCategory()
                {
                    ID = xmlCategory.ID,
                    Name = xmlCategory.Name,
                    FileTypes = classificationInfoFileTypes
                };

                classificationInfo.Add(category);
            }
        }

        public IEnumerable<FileTypeCategory> GetFileTypeCategories()
        {
            // Returns the internal list itself, not a copy.
            return classificationInfo;
        }
    }

    [Serializable()]
    public class FileTypeXML
    {
        [System.Xml.Serialization.XmlAttribute()]
        public Int32 ID;
    }

    [Serializable()]
    public class FileTypeCategoryXML
    {
        [System.Xml.Serialization.XmlAttribute()]
        public Int32 ID;
        [System.Xml.Serialization.XmlAttribute()]
        public String Name;

        [System.Xml.Serialization.XmlArrayItem("FileType")]
        [System.Xml.Serialization.XmlArray("FileTypes")]
        public List<FileTypeXML> FileTypes;
    }

    /// <summary>
    /// The attributes map XML shaped as FileTypeGrouping &gt; FileTypeCategories &gt; Category(ID,
    /// Name) &gt; FileTypes &gt; FileType(ID). For example, &lt;Category ID="3"
    /// Name="Docs"&gt;&lt;FileTypes&gt;&lt;FileType ID="12"/&gt;&lt;/FileTypes&gt;&lt;/Category&gt;
    /// becomes category 3 "Docs" with one file type, 12.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlInclude(typeof(FileTypeCategoryXML))]
    [System.Xml.Serialization.XmlRoot("FileTypeGrouping")]
    public class FileTypeCategoriesXML
    {
        [System.Xml.Serialization.XmlArrayItem("Category")]
        [System.Xml.Serialization.XmlArray("FileTypeCategories")]
        public List<FileTypeCategoryXML> FileTypeCategories;
    }
}
