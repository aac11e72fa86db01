/*
 * Renames the XML name for uncategorized sites to the name the database uses, and passes every
 * other category through unchanged.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager.Utilities
{
    public static class CategoriesUpdater
    {
        private const string unavailableCategoryInXml = @"Uncategorized sites";
        private const string unavailableCategoryInDB = @"Unavailable";

        /// <summary>
        /// A lazy iterator, so nothing runs until enumeration. Example: ["News", "uncategorized
        /// SITES"] yields ["News", "Unavailable"], since matching ignores case; empty input yields
        /// nothing.
        /// </summary>
        public static IEnumerable<string> UpdateUnavailableCategories(IEnumerable<string> oldCategories)
        {
            if (oldCategories.IsNullOrEmpty())
            {
                yield break;
            }

            foreach (var category in oldCategories)
            {
                if (category.Equals(unavailableCategoryInXml, StringComparison.InvariantCultureIgnoreCase))
                {
                    yield return unavailableCategoryInDB;
                }
                else
                {
                    yield return category;
                }
            }
        }
    }
}
