/*
 * Turns filter-rule category, category-type, user and group records into their remote-rules
 * counterparts through AsRemote extension methods. Every method returns null for null input
 * instead of throwing, so a missing part stays missing in the result. The category-type and
 * category overloads call each other: a type maps each of its categories, and each category maps
 * its own Type. The conversion therefore walks as far as those links lead.
 */
using System.Linq;

using LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings;

using CatogoryType = LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.CategoryType;
using Category = LANDETRO.WebMonitor.UI.Services.RemoteRulesSettings.Category;
using FilterRuleCategory = LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.Category;
using FilterRuleCategoryType = LANDETRO.WebMonitor.UI.Services.FilterRuleSettings.CategoryType;

namespace LANDETRO.WebMonitor.UI.Services.Converters
{
    internal static class RemoteRulesConverter
    {
        /// <summary>
        /// converts a FiletRulesSettings.CategoryType instance to a remote format
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static CatogoryType AsRemote( this FilterRuleCategoryType type )
        {
            if ( type != null )
            {
                // Categories must not be null here, because Select on a null list throws
                // ArgumentNullException. A null entry inside the list becomes a null entry in the
                // result, since AsRemote on null returns null.
                return new CatogoryType()
                {
                    Categories = type.Categories.Select( cat => cat.AsRemote() ).ToList(),
                    ExtensionData = type.ExtensionData,
                    ID = type.ID,
                    Name = type.Name
                };
            }

            return null;
        }

        /// <summary>
        /// converts a FiletRulesSettings.Category instance to a remote format
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public static Category AsRemote( this FilterRuleCategory category )
        {
            if ( category != null )
            {
                // Type goes through the category-type overload, which in turn converts that type's
                // Categories list.
                return new Category()
                {
                    BcValue = category.BcValue,
                    ExtensionData = category.ExtensionData,
                    ID = category.ID,
                    Name = category.Name,
                    Type = category.Type.AsRemote()
                };
            }

            return null;
        }

        /// <summary>
        /// converts a FiletRulesSettings.UserFilter instance to a remote format
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="isExcluded"></param>
        /// <returns></returns>
        public static UserFilter AsRemote( this FilterRuleSettings.UserFilter filter, bool isExcluded )
        {
            // Only Name and Sid come from the source filter; the exclusion flag is supplied by the
            // caller.
            if ( filter != null )
            {
                return new RemoteRulesSettings.UserFilter()
                {
                    Name = filter.Name,
                    Sid = filter.Sid,
                    IsExcluded = isExcluded
                };
            }

            return null;
        }

        /// <summary>
        /// converts a FiletRulesSettings.GroupFilter instance to a remote format
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="isExcluded"></param>
        /// <returns></returns>
        public static GroupFilter AsRemote( this FilterRuleSettings.GroupFilter filter, bool isExcluded )
        {
            // Same shape as the user overload, producing a remote group filter whose exclusion
            // flag is supplied by the caller.
            if ( filter != null )
            {
                return new RemoteRulesSettings.GroupFilter()
                {
                    Name = filter.Name,
                    Sid = filter.Sid,
                    IsExcluded = isExcluded
                };
            }

            return null;
        }
    }
}
