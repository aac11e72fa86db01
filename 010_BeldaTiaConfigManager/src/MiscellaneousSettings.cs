/*
 * Keeps assorted UI and runtime values in one Miscellaneous object loaded from
 * Data\MiscellaneousSettings.xml under the given path. Several values are stored as strings and
 * parsed on read, and setters rewrite the whole file after each change. Details of the IIS Express
 * process are packed into a single colon-separated string and unpacked again when read.
 */
using System;
using System.Diagnostics;
using System.IO;
using BeldaTia.Common;
using BeldaTia.Common.Configurations;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
    internal class MiscellaneousSettings
    {
        private Miscellaneous miscellaneous;
        private string filePath;

        public MiscellaneousSettings(string path)
        {
            filePath = Path.Combine(path, @"Data\MiscellaneousSettings.xml");
            miscellaneous = Serializer.DeserializeObjectDataContract(filePath, typeof(Miscellaneous)) as Miscellaneous;
            ValidateOrCreateDefault();
        }

        public bool GetShowDownloadStatusForBrowsersOnly()
        {
            return miscellaneous.ShowDownloadStatusForBrowsersOnly;
        }

        public void SetShowDownloadStatusForBrowsersOnly(bool status)
        {
            miscellaneous.ShowDownloadStatusForBrowsersOnly = status;
            Serializer.SerializeObjectDataContract(miscellaneous, filePath);
        }

        public void SetIISExpressProcessInfo(Process processInfo)
        {
            // For example, id 4120, name iisexpress and start ticks 5000 are stored as
            // "4120:iisexpress:5000".
            miscellaneous.IISExpressProcessInformation = CustomProcessInfoToString(processInfo);
            Serializer.SerializeObjectDataContract(miscellaneous, filePath);
        }

        public void ClearIISExpressProcessInfo()
        {
            // An empty string marks that no process is stored; GetIISExpressProcessInfo then
            // returns null.
            miscellaneous.IISExpressProcessInformation = String.Empty;
            Serializer.SerializeObjectDataContract(miscellaneous, filePath);
        }

        public CustomProcessInfo GetIISExpressProcessInfo()
        {
            var cpiString = miscellaneous.IISExpressProcessInformation;
            var cpi = CustomProcessInfoFromString(cpiString);
            return cpi;
        }

        public DataImporterStatusType GetDalUpdateStatus()
        {
            // The stored int is cast without a range check, so a number outside the enum's members
            // comes back as an unnamed value.
            return (DataImporterStatusType)miscellaneous.DalUpdateStatus;
        }

        public void SetDalUpdateStatus(DataImporterStatusType status)
        {
            miscellaneous.DalUpdateStatus = (int)status;
            Serializer.SerializeObjectDataContract(miscellaneous, filePath);
        }

        public string GetUserWindowLanguage()
        {
            return miscellaneous.UserWindowLanguage;
        }

        public bool SetUserWindowLanguage(string language)
        {
            miscellaneous.UserWindowLanguage = language;
            Serializer.SerializeObjectDataContract(miscellaneous, filePath);
            return true;
        }

        public long GetRemoteFilteringFileVersion()
        {
            // long.Parse throws if the stored text is not a whole number.
            return long.Parse(miscellaneous.RemoteFilteringFileVersion);
        }

        public void SetRemoteFilteringFileVersion(long version)
        {
            miscellaneous.RemoteFilteringFileVersion = version.ToString();
            Serializer.SerializeObjectDataContract(miscellaneous, filePath);
        }

        public int GetDownloadCacheHours()
        {
            return int.Parse(miscellaneous.GeneralDownloadCacheHours);
        }

        public bool SetDownloadCacheHours(int hours)
        {
            miscellaneous.GeneralDownloadCacheHours = hours.ToString();
            Serializer.SerializeObjectDataContract(miscellaneous, filePath);
            return true;
        }

        public bool IsApprovalNotificationsEnabled()
        {
            bool res;
            // On a parse failure TryParse leaves res false, so a missing or unreadable value
            // counts as disabled once the error is logged. bool.TryParse ignores letter case, so
            // "True" and "true" both give true.
            if (!bool.TryParse(miscellaneous.ApprovalNotificationsEnabled, out res))
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Error while parsing miscellaneous settings: ApprovalNotificationsEnabled");
            }

            return res;
        }

        public void SetShowLicenseOverviewStatisticsAsDefault(bool status)
        {
            miscellaneous.ShowLicenseOverviewStatisticsAsDefault = status;
            Serializer.SerializeObjectDataContract(miscellaneous, filePath);
        }

        public bool GetShowLicenseOverviewStatisticsAsDefault()
        {
            return miscellaneous.ShowLicenseOverviewStatisticsAsDefault;
        }

        private string CustomProcessInfoToString(Process processInfo)
        {
            // Placeholder {1} appears twice, giving id:name:ticks. The start time is stored as
            // ticks so it can be read back as a plain long.
            var str = string.Format("{0}{1}{2}{1}{3}", processInfo.Id, ':', processInfo.ProcessName, processInfo.StartTime.Ticks);

            return str;
        }

        private CustomProcessInfo CustomProcessInfoFromString(string customProcessInfo)
        {
            CustomProcessInfo customProcess = null;
            // Null and empty both mean no stored process and yield null.
            if (!String.IsNullOrEmpty(customProcessInfo))
            {
                // Parts are read by position, so the round trip holds only while the process name
                // contains no colon. Fewer than three parts throws IndexOutOfRangeException.
                var customProcessParts = customProcessInfo.Split(':');

                customProcess = new CustomProcessInfo()
                {
                    Id = int.Parse(customProcessParts[0]),
                    Name = customProcessParts[1],
                    StartTimeTicks = long.Parse(customProcessParts[2])
                };
            }
            return customProcess;
        }

        private void ValidateOrCreateDefault()
        {
            // Defaults include 27 cache hours, filtering file version 1, English, approval
            // notifications on and no stored process. They are held in memory until a setter saves
            // the file.
            if (miscellaneous == null)
                miscellaneous = new Miscellaneous() { DalUpdateStatus = 0, GeneralDownloadCacheHours = "27", IISExpressProcessInformation = "", RemoteFilteringFileVersion = "1", UserWindowLanguage = "English", ApprovalNotificationsEnabled = "true", ShowDownloadStatusForBrowsersOnly = true };
        }
    }
}
