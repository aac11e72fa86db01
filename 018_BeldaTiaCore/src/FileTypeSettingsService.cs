/*
 * Serves predefined and custom file types through a single-instance service. Reads go straight to
 * the imported settings stores. Adding, updating or deleting a custom type also pushes the full
 * predefined and custom lists to the filter, using a communicator from the imported factory. The
 * three imports are private and are filled by composition in the constructor. Each public
 * operation logs a warning and rethrows on failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// One instance with single concurrency handles calls one at a time, so a custom-type change
    /// and the push that follows it are not interleaved with another call of this service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    [ErrorBehavior(typeof(ErrorHandler))]
    internal class FileTypeSettingsService : IFileTypeSettingsService
    {
        #region Imports

        /// <summary>
        /// Source of the predefined list; it is also read again on every push to the filter.
        /// </summary>
        [Import]
        private IFileTypesSettings FileTypesSettings { get; set; }

        /// <summary>
        /// Imported as the concrete CustomFileTypesSettings type rather than an interface. The
        /// change operations write to it, and every push to the filter reads from it.
        /// </summary>
        [Import]
        private CustomFileTypesSettings CustomFileTypesSettings{ get; set; }

        /// <summary>
        /// Supplies a new communicator for each push made by UpdateFilterFileTypes.
        /// </summary>
        [Import]
        private IFilterConfigurationCommunicatorFactory ChannelFactory { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Imports are satisfied here; a composition failure is logged and rethrown, so
        /// construction fails.
        /// </summary>
        public FileTypeSettingsService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (System.Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to initialize file type settings service: {0}", ex);
                throw;
            }
        }
        #endregion


        #region IFileTypeSettingsService Implementation

        public IEnumerable<FileType> ListAvailablePredefinedFileTypes()
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("list available file types")))
            {
                try
                {
                    // Predefined types come from the same call that UpdateFilterFileTypes uses for
                    // its first list.
                    return FileTypesSettings.ListAvailableFileTypes();
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to retrieve file types list, {0}", ex);
                    throw;
                }
            }
        }

        public FileTypeCategoryList GetScanningFileCategories()
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("get scanning file type categories")))
            {
                try
                {
                    return FileTypesSettings.ScanningFileCategories;
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to retrieve scanning file type categories, {0}", ex);
                    throw;
                }
            }
        }

        public void AddOrUpdateCustomFileType(FileType fileType)
        {
            using (new ActivityTracerScope(Log.Trace, "add/update custom file type"))
            {
                try
                {
                    // The store is updated first and the filter refreshed second. If the refresh
                    // throws, the stored change remains and the caller still receives the
                    // exception.
                    CustomFileTypesSettings.AddOrUpdateFileType(fileType);
                    UpdateFilterFileTypes();
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to add/update custom file type, error {0}", ex);
                    throw;
                }
            }
        }

        public IEnumerable<FileType> GetCustomFileTypes()
        {
            using (new ActivityTracerScope(Log.Trace, "getting custom file types"))
            {
                try
                {
                    return CustomFileTypesSettings.GetAvailableFileTypes();
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to retrieve available custom file types, error {0}", ex);
                    throw;
                }
            }
        }

        public FileType GetCustomFileType(int id)
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("get custom file type for id: {0}", id)))
            {
                try
                {
                    // The id is passed through unchanged, and the store's result for it is
                    // returned as is.
                    return CustomFileTypesSettings.GetFileType(id);
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to retrieve file type for id {0}, error {1}", id, ex);
                    throw;
                }
            }
        }

        public void DeleteCustomFileType(int id)
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("delete custom file type for id: {0}", id)))
            {
                try
                {
                    // Same order as adding: delete from the store, then push the new lists to the
                    // filter.
                    CustomFileTypesSettings.DeleteFileType(id);
                    UpdateFilterFileTypes();
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to delete file type for id: {0}, error: {1}", id, ex);
                    throw;
                }
            }
        }

        #endregion

        /// <summary>
        /// Sends the complete current lists rather than the single change, so each call rebuilds
        /// the filter's view from both stores. The using block disposes the communicator even if
        /// SetMimeTypes throws. There is no catch here, so the calling operation logs any failure.
        /// </summary>
        private void UpdateFilterFileTypes()
        {
            using (var client = ChannelFactory.GetCommunicator())
            {
                client.SetMimeTypes(FileTypesSettings.ListAvailableFileTypes(), CustomFileTypesSettings.GetAvailableFileTypes());
            }
        }
    }
}
