using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ComponentModel.Composition;

using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    /// <summary>
    /// CategoryService at the moment has one method
    /// <see cref="GetCategory" />.
    /// This method talks to the filter to get the category
    /// for the passed url
    /// </summary>
    [ErrorBehavior(typeof(ErrorHandler))]
    public class CategoryService : ICategoryService
    {
        /// <summary>
        /// This is the Filter Comm object - that talks to the
        /// filter and fetches the category of a URL
        /// </summary>
        [Import]
        public IFilterComm FilterComm { get; set; }

        /// <summary>
        /// Default Ctor . Initializes composition parts imported by this object
        /// </summary>
        public CategoryService()
        {
            // Composition supplies FilterComm; if it fails, the exception is logged and rethrown
            // so no service is created without a filter link.
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize CategoryService {0}", ex);

                throw;
            }
        }

        /// <summary>
        /// This method will retrieve the cateory for the passed URL
        /// </summary>
        /// <param name="url">URL</param>
        /// <returns>Category data of the URL</returns>
        public CategoryData GetCategory(string url)
        {
            // The URL goes into the trace text as given; a null URL still formats, as an empty
            // value.
            using (var tracer = new ActivityTracerScope(Log.Trace, string.Format("Getting the category for URL {0}", url)))
            {
                try
                {
                    // No check is done here on the URL, so a URL that is empty or badly formed is
                    // left to the filter to handle.
                    return FilterComm.GetCategory(url);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get the category {0}", ex);

                    throw;
                }
            }
        }
    }
}
