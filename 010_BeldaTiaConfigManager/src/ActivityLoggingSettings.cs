/*
 * Keeps activity-logging settings (retention days for activity data and event logs, an
 * anonymization flag and two password strings) in one ActivityLogging object loaded from
 * Data\ActivityLoggingSettings.xml under the given path. Numbers and booleans are stored as text,
 * so getters parse them and setters format them. Each setter changes the in-memory object and then
 * rewrites the whole file.
 */
using System.IO;
using System.Security.Cryptography;
using BeldaTia.Common;
using BeldaTia.Common.Configurations;

namespace BeldaTia.ConfigManager
{
    internal class ActivityLoggingSettings
    {
        private ActivityLogging activityLogging;
        private string filePath;

        public ActivityLoggingSettings(string path)
        {
            filePath = Path.Combine(path, @"Data\ActivityLoggingSettings.xml");
            // The as cast turns both a null load and an object of another type into null, which
            // ValidateOrCreateDefault then replaces.
            activityLogging = Serializer.DeserializeObjectDataContract(filePath, typeof(ActivityLogging)) as ActivityLogging;
            ValidateOrCreateDefault();
        }

        public int GetActivityDataRetentionDays()
        {
            // int.Parse throws if the stored text is not a whole number, for example an empty
            // value in the file.
            var days = int.Parse(activityLogging.ActivityDataRetentionDays);
            return days;
        }

        public bool SetActivityDataRetentionDays(int days)
        {
            activityLogging.ActivityDataRetentionDays = days.ToString();
            Serializer.SerializeObjectDataContract(activityLogging, filePath);

            // Returns true in every case; the result does not report whether the write succeeded.
            return true;
        }

        public int GetEventLogRetentionDays()
        {
            var days = int.Parse(activityLogging.EventLogDataRetentionDays);
            return days;
        }

        public bool SetEventLogRetentionDays(int days)
        {
            activityLogging.EventLogDataRetentionDays = days.ToString();
            Serializer.SerializeObjectDataContract(activityLogging, filePath);
            return true;
        }

        public bool GetAnonymizationStatus()
        {
            // bool.Parse accepts "true" or "false" in any letter case and throws on any other
            // text.
            var status = bool.Parse(activityLogging.AnonymizationStatus);
            return status;
        }

        public bool SetAnonimizationStatus(bool status)
        {
            activityLogging.AnonymizationStatus = status.ToString();
            Serializer.SerializeObjectDataContract(activityLogging, filePath);
            return true;
        }

        public string GetPasswordOne()
        {
            return activityLogging.PasswordOne;
        }

        public bool SetPasswordOne(string passwordOne)
        {
            activityLogging.PasswordOne = passwordOne;
            Serializer.SerializeObjectDataContract(activityLogging, filePath);
            return true;
        }

        public string GetPasswordTwo()
        {
            return activityLogging.PasswordTwo;
        }

        public bool SetPasswordTwo(string passwordTwo)
        {
            activityLogging.PasswordTwo = passwordTwo;
            Serializer.SerializeObjectDataContract(activityLogging, filePath);
            return true;
        }

        private void ValidateOrCreateDefault()
        {
            // Defaults are 365 days for activity data, 100 for event logs and anonymization off.
            // They stay in memory only and reach the file on the first setter call.
            if (activityLogging == null)
                activityLogging = new ActivityLogging() { ActivityDataRetentionDays = "365", AnonymizationStatus = "false", EventLogDataRetentionDays = "100", PasswordOne = "DummyPassword", PasswordTwo = "DummyPassword" };
        }
    }
}
