/*
 * Captures the settings of a common alert action and turns them into one contract UserAlert
 * action. The constructor copies the fields and decides emptiness once. AsContractAction then
 * either does nothing or appends the built action to the shared list. The time interval is only
 * mapped when the action is built, so an unknown interval fails at that point, not in the
 * constructor.
 */
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    internal class AlertAction:Action 
    {
        string breacherMessage;
        string adminsMessage;
        List<string> adminEmails;
        HitsTimeInterval timeInterval;
        int hitsThreshold;
        bool sendNotificationCenterAlert;

        public AlertAction(Common.Data.AlertAction alert)
        {
            hitsThreshold = alert.HitsThreshold;
            breacherMessage = alert.BreacherMessage;
            adminsMessage = alert.AdministratorMessage;
            // The same list instance is stored and later placed in the contract, not a copy.
            adminEmails = alert.AdministratorsEmails;
            timeInterval = alert.TimeInterval;
            sendNotificationCenterAlert = alert.SendNotificationCenterAlert;

            IsEmpty = CheckIfEmpty(alert);
        }

        /// <summary>
        /// The alert counts as empty only when no notification-center alert is sent, there is no
        /// breacher message, and there are no admin emails.
        /// </summary>
        private bool CheckIfEmpty(Common.Data.AlertAction alert)
        {
            var anyNotificationCenter = !alert.SendNotificationCenterAlert;
            var everyBreachSet = string.IsNullOrEmpty(alert.BreacherMessage);
            // AdministratorsEmails is null when no admin is notified.
            var anyAlertsSet = alert.AdministratorsEmails == null || !alert.AdministratorsEmails.Any();

            // True only when all three parts are absent; the admin message is not checked, e.g. an
            // alert with only AdministratorMessage set and no emails is still empty and is
            // skipped.
            return anyNotificationCenter && everyBreachSet && anyAlertsSet;

        }

        public override void AsContractAction(List<Contracts.Action> allActions)
        {
            if (IsEmpty) return;

            var action = CreateAction();
            allActions.Add(action);
        }

        private Contracts.Action CreateAction()
        {
            // HitsThreshold pairs the mapped interval with the raw hit count, e.g. Hour with a
            // threshold of 5 gives HitsThreshold(hour, 5).
            var action = new Contracts.Action()
            {
                UserAlert = new Contracts.UserAlert()
                {
                    AdminEmails = adminEmails,
                    HitsThreshold = new Contracts.HitsThreshold(ToContracts(timeInterval), hitsThreshold),
                    NotifyAdminsMessage = adminsMessage,
                    NotifyBreacherMessage = breacherMessage,
                    SendNotificationCenterAlert = sendNotificationCenterAlert
                }
            };
            return action;
        }

        private Contracts.ThresholdTimeInterval ToContracts(HitsTimeInterval hitsTimeInterval)
        {
            switch (hitsTimeInterval)
            {
                case HitsTimeInterval.Minute:
                    return Contracts.ThresholdTimeInterval.minute;                    
                case HitsTimeInterval.Hour:
                    return Contracts.ThresholdTimeInterval.hour;                    
                case HitsTimeInterval.Day:
                    return Contracts.ThresholdTimeInterval.day;
                case HitsTimeInterval.Week:
                    return Contracts.ThresholdTimeInterval.week;
                case HitsTimeInterval.Month:
                    return Contracts.ThresholdTimeInterval.month;
                default:
                    // Any value outside the five listed intervals throws ArgumentException.
                    throw new System.ArgumentException("Time interval must be a valid argument!");
            }
        }

    }
}
