/*
 * Reads the search-terms engine settings from Data\SearchTermsSettings.xml under the application
 * path, with MEF sharing one instance.
 */
namespace BeldaTia.ConfigManager
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.IO;

    using BeldaTia.Common;
    using BeldaTia.Common.Data;
    using BeldaTia.Common.Interfaces;

    [Export(typeof(ISearchTermsSettings))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SearchTermsSettings : ISearchTermsSettings
    {
        public IEnumerable<SearchTermsEngineSetting> GetSearchTermsSettings()
        {
            using(new ActivityTracerScope(Log.Trace, "Getting search terms settings"))
            {
                List<SearchTermsEngineSetting> res = (List<SearchTermsEngineSetting>)Serializer.DeserializeObject(this.SearchTermsSettingsXmlPath, typeof(List<SearchTermsEngineSetting>));

                // When deserialization yields null, an empty list is written to the file and
                // returned, so callers never get null from this method.
                if (res == null)
                {
                    res = new List<SearchTermsEngineSetting>();
                    Serializer.SerializeObject(res, this.SearchTermsSettingsXmlPath);
                }

                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Returning search terms, count: {0}", res.Count);
                return res;
            }
        }

        private string searchTermsSettingsXmlPath = null;
        private string SearchTermsSettingsXmlPath
        {
            get
            {
                // The path is built on first use and cached for the instance's lifetime. The
                // second argument already contains the backslash, so Path.Combine joins just two
                // parts.
                if (searchTermsSettingsXmlPath == null)
                {
                    searchTermsSettingsXmlPath = Path.Combine(new GeneralSettings().GetApplicationPath(), @"Data\SearchTermsSettings.xml");
                }
                return searchTermsSettingsXmlPath;
            }
        }
    }
}
