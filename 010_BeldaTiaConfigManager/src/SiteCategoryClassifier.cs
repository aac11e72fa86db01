/*
 * Exported through MEF as the shared ICategoryClassifier, so one instance serves every importer.
 * Its constructor reads SiteCategoryGroups.xml from the Data folder under the application path
 * once and converts the XML types into CategoryType and Category objects, each category linked
 * back to its type. The lookup methods then scan that in-memory list linearly, in file order; the
 * file is not reread.
 */
namespace BeldaTia.ConfigManager
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.IO;
    using Common;
    using Common.Data;
    using Common.Interfaces;

    [Export(typeof(ICategoryClassifier))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SiteCategoryClassifier : ICategoryClassifier
    {
        private List<CategoryType> classificationInfo;

        public SiteCategoryClassifier()
        {
            // A direct cast: a null result falls through to the check below, while an object of
            // another type would throw here.
            var htmlCats = (CategoryTypesXML)Serializer.DeserializeObject(FilePath, typeof(CategoryTypesXML));

            // With no deserialized data the classifier still starts, with an empty list, so
            // lookups find nothing.
            if (htmlCats == null)
            {
                classificationInfo = new List<CategoryType>();
                return;
            }

            classificationInfo = new List<CategoryType>();

            foreach (var cat in htmlCats.CategoryTypes)
            {
                var catType = new CategoryType
                                  {
                                      ID = cat.ID,
                                      Name = cat.Name
                                  };
                var categories = new List<Category>();

                foreach (var item in cat.Categories)
                {
                    var category = new Category
                                       {
                                           ID = item.ID,
                                           Name = item.Name,
                                           Type = catType,
                                           BcValue = item.BCValue
                                       };

                    categories.Add(category);
                }
                catType.Categories = categories;
                classificationInfo.Add(catType);
            }
        }

        /// <summary>
        /// Recomputed on every read; a missing file is only logged as a warning and the path is
        /// still returned, leaving the outcome to Serializer.
        /// </summary>
        private string FilePath
        {
            get
            {
                string filePath = Path.Combine(new GeneralSettings().GetApplicationPath(), "Data", "SiteCategoryGroups.xml");
                if (!File.Exists(filePath))
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "{0} file not found", filePath);
                }
                return filePath;
            }
        }
        public IEnumerable<CategoryType> GetCategoryTypes()
        {
            return classificationInfo;
        }

        /// <summary>
        /// Matches names case-insensitively using the invariant culture and returns the first hit
        /// in file order, or null when none matches.
        /// </summary>
        public Category GetCategoryByName(string categoryName)
        {
            foreach (var type in classificationInfo)
            {
                foreach (var cat in type.Categories)
                {
                    if (cat.Name.Equals(categoryName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return cat;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Compares id against BcValue, the XML Value attribute, rather than the ID field; returns
        /// the first matching name, or an empty string when no category matches.
        /// </summary>
        public string GetCategoryNameById(int id)
        {
            foreach (var type in classificationInfo)
            {
                foreach (var cat in type.Categories)
                {
                    if (cat.BcValue == id)
                    {
                        return cat.Name;
                    }
                }
            }
            return string.Empty;
        }
    }
}
