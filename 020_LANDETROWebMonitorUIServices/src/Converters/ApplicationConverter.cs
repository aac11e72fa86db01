/*
 * Copies application records field by field between the application-settings model and the
 * filter-rule model, through two extension methods that mirror each other. Both assign the same
 * eight properties directly, with no conversion. A property added to one model but not listed here
 * is dropped on the way across, so a round trip through both methods gives back the listed values
 * only.
 */
using System.Diagnostics.CodeAnalysis;
using LANDETRO.WebMonitor.UI.Services.ApplicationsSettings;
using LANDETRO.WebMonitor.UI.Services.FilterRuleSettings;

using Application = LANDETRO.WebMonitor.UI.Services.ApplicationsSettings.Application;
using CatogoryType = LANDETRO.WebMonitor.UI.Services.ApplicationsSettings.CategoryType;
using Category = LANDETRO.WebMonitor.UI.Services.ApplicationsSettings.Category;

namespace LANDETRO.WebMonitor.UI.Services.Converters
{
    /// <summary>
    /// Handles the conversion of data models inside the remote Service Settings
    /// </summary>
    public static class ApplicationConverter
    {
        /// <summary>
        /// Converts Services.ApplicationsSettings.Application to Services.FilterRuleSettings.Application
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public static FilterRuleSettings.Application ToFilterModel(this ApplicationsSettings.Application original)
        {
            // Calling this on a null reference throws NullReferenceException at the first property
            // read, because an extension method adds no null check of its own. The result is
            // always a new object.
            FilterRuleSettings.Application newApplication = new FilterRuleSettings.Application
            {
                Category = original.Category,
                Description = original.Description,
                ExtensionData = original.ExtensionData,
                GUIDString = original.GUIDString,
                Name = original.Name,
                PluginName = original.PluginName,
                ProductivityIndex = original.ProductivityIndex,
                Risk = original.Risk
            };

            return newApplication;
        }

        /// <summary>
        /// Converts Serivces.FilterRuleSettings.Application to Services.ApplicationsSettings.Application
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public static ApplicationsSettings.Application ToApplicationSettingsModel(this FilterRuleSettings.Application original)
        {
            // Reverse of ToFilterModel, using the same property list. Keep both lists in step so
            // that a round trip loses nothing.
            var newApplication = new ApplicationsSettings.Application
            {
                Category = original.Category,
                Description = original.Description,
                ExtensionData = original.ExtensionData,
                GUIDString = original.GUIDString,
                Name = original.Name,
                PluginName = original.PluginName,
                ProductivityIndex = original.ProductivityIndex,
                Risk = original.Risk
            };

            return newApplication;
        }
    }
}
