/*
 * At service start, corrects a data-import status that says work is running when the importer has
 * nothing queued. It reads the status from IGeneralSettings and logs it. If the status is
 * InProgress while IDataImporter reports no pending job, it stores ErrorOccured instead. Stop does
 * nothing.
 */
#region Using Directives

using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

#endregion

namespace BeldaTia.ConfigManager
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IServiceModule))]
    public class GeneralSettingsDataMaintainer : IServiceModule
    {
        #region Properties

        [Import(typeof(IDataImporter))]
        private IDataImporter DataImporter { get; set; }

        [Import(typeof(IGeneralSettings))]
        private IGeneralSettings GeneralSettings { get; set; }

        #endregion

        #region Methods

        public void Start()
        {
            using (new ActivityTracerScope(Log.Trace, "Starting General Settings maintenance service"))
            {
                DataImporterStatusType dalUpdateStatus = this.GeneralSettings.GetDalUpdateStatus();
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "GeneralSettingsDataMaintainer found dal update status set to: {0}", Enum.GetName(typeof(DataImporterStatusType), dalUpdateStatus));
                // Both conditions must hold: InProgress with a job still pending stays as it is,
                // and any other status is left untouched.
                if (dalUpdateStatus == DataImporterStatusType.InProgress && !this.DataImporter.IsAnyJobPending())
                {
                    this.GeneralSettings.SetDalUpdateStatus(DataImporterStatusType.ErrorOccured);
                }
            }
        }

        public void Stop()
        {
        }

        #endregion
    }
}
