/*
 * Sends license status messages: five notifier classes each decide from a LicensingInformation
 * whether a message is due, and LicensingNotificationsPlanner drives them. On each LicensingChange
 * event with usable information, the planner passes the controller's current information to every
 * imported notifier. It then schedules a recurring check whose first firing removes itself and
 * calls HandleLicenseKeyChange. Each notifier follows the base template: IsRelevantInfoContained
 * gates the work, GetNumberOfRemainingDays supplies a day count, and GetNotificationMessage turns
 * that count into text or an empty string. Only non-empty text is composed and sent, and the
 * record of what was already notified lives in instance fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using System.Diagnostics;

namespace BeldaTia.Core.Licensing
{
    /// <summary>
    /// Subclasses supply the relevance test, the day count and the message format; the base keeps
    /// the state that stops the same message going out twice.
    /// </summary>
    public abstract class LicenseNotifier : LicenseStatusNotifier
    {
        private IMessageSender sender;
        private MessageComposer composer;

        /// <summary>
        /// Exact day counts that trigger a message; the largest, 15, also bounds the one-time first
        /// message in GetNotificationMessage.
        /// </summary>
        private List<int> relevantDaysToExpiration;
        /// <summary>
        /// Set after any message is built, so the catch-up message for a count below 15 is produced
        /// at most once per instance.
        /// </summary>
        private bool wasFirstNotificationSent;

        /// <summary>
        /// The relevant day last notified; -1 never equals 15, 10 or 5, so the first relevant day
        /// always passes.
        /// </summary>
        private int lastRelevantDayToExpiration;

        protected abstract String MessageFormat { get; }

        protected abstract bool IsRelevantInfoContained(LicensingInformation info);

        protected abstract int GetNumberOfRemainingDays(LicensingInformation info);

        public LicenseNotifier(IMessageSender sender, MessageComposer composer)
        {
            this.sender = sender;
            this.composer = composer;

            this.wasFirstNotificationSent = false;
            this.lastRelevantDayToExpiration = -1;
            this.relevantDaysToExpiration = new List<int>() { 15, 10, 5 };

        }

        public void NotifyLicenseStatus(LicensingInformation licenseInfo)
        {
            if (IsRelevantInfoContained(licenseInfo))
            {
                string message = GetNotificationMessage(licenseInfo);
                if (!String.IsNullOrEmpty(message))
                {
                    /* perform sending */
                    var emailMessage = composer.ComposeMessage(message, Properties.Resources.LicenseExpirationMessageSubject);
                    // The result is only logged; the flags were already updated when the message
                    // was built, so a failed send is not retried for that day.
                    bool state = sender.SendMessage(emailMessage);
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "License notifier: was message sent? {0}", state);
                }
            }
        }

        protected virtual String GetNotificationMessage(LicensingInformation info)
        {
            String message = String.Empty;

            int daysToLicenseExpiration = GetNumberOfRemainingDays(info);

            // An exact match: a check that moves from 11 straight to 9 never reaches the 10-day
            // message.
            bool isRelevantDay = relevantDaysToExpiration.Contains(daysToLicenseExpiration);


            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "License Notifier, get notification message, number of days remaining: {0}, was first notification sent: {1}, is relevant day {2}, last notified relevant day {3}",
                daysToLicenseExpiration,
                wasFirstNotificationSent,
                isRelevantDay,
                lastRelevantDayToExpiration);

            
            // There are two ways in: a relevant day not yet notified, or the first message when 0
            // to 14 days remain. Trace: 12 gives the first message; 12 again gives none; 10 gives
            // a message and stores 10; 10 again gives none; 20 and -3 never do.
            if (
                (isRelevantDay && this.lastRelevantDayToExpiration != daysToLicenseExpiration) ||
                (!wasFirstNotificationSent && daysToLicenseExpiration >= 0 && daysToLicenseExpiration < relevantDaysToExpiration.Max()))
            {
                // The day count fills the {0} slot of MessageFormat, if it has one.
                message = String.Format(this.MessageFormat, daysToLicenseExpiration);
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "License Notifier, composing notification message: {0}", message);
                
                // Recorded only on relevant days, so a first message sent at 12 leaves -1 in place
                // and does not block the message at 10.
                if (isRelevantDay)
                {
                    this.lastRelevantDayToExpiration = daysToLicenseExpiration;
                }
                
                this.wasFirstNotificationSent = true; 
            }
            return message;
        }
    }
    
    [Export(typeof(LicenseStatusNotifier))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class LicenseEvaluationNotifier: LicenseNotifier
    {
        [ImportingConstructor]
        public LicenseEvaluationNotifier(IMessageSender sender, MessageComposer composer)
            : base(sender, composer)
        {

        }

        protected override string MessageFormat
        {
            get
            {
                return BeldaTia.Core.Properties.Resources.EvaluationWillExpireInText;
            }
        }

        protected override bool IsRelevantInfoContained(LicensingInformation info)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "License evaluation notifier: is relevant info contained: {0}, evalstatus != null {1}",
                info.Status, info.EvaluationStatus != null);
                
            // Both checks matter because GetNumberOfRemainingDays reads EvaluationStatus without a
            // null test.
            return info.EvaluationStatus != null && info.Status == LicensingStatus.Evaluation;
        }

        protected override int GetNumberOfRemainingDays(LicensingInformation info)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "License evaluation notifier: total evaluation days: {0} and evaluation days passed: {1}",
                info.EvaluationStatus.TotalEvaluationDays,
                info.EvaluationStatus.EvaluationDaysPassed);
            // For example, 30 total days with 20 passed gives 10, a relevant day.
            return info.EvaluationStatus.TotalEvaluationDays - info.EvaluationStatus.EvaluationDaysPassed;
        }
    }

    /// <summary>
    /// Not public but still exported, so composition picks it up alongside the public notifiers.
    /// </summary>
    [Export(typeof(LicenseStatusNotifier))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    class LicenseEvaluationGracePeriodNotifier : LicenseEvaluationNotifier
    {
        [ImportingConstructor]
        public LicenseEvaluationGracePeriodNotifier(IMessageSender sender, MessageComposer composer)
            : base(sender, composer) 
        { 

        }

        protected override string MessageFormat
        {
            get
            {
                return BeldaTia.Core.Properties.Resources.EvaluationGracePeriodStartText;
            }
        }

        protected override int GetNumberOfRemainingDays(LicensingInformation info)
        {
            // Shifts the count by 15 so it keeps falling after the evaluation ends: 30 total and
            // 32 passed gives -2 + 15 = 13.
            return base.GetNumberOfRemainingDays(info) + 15;
        }

        protected override bool IsRelevantInfoContained(LicensingInformation info)
        {
            bool isRelevant = info.EvaluationStatus != null && info.Status == LicensingStatus.LicenseAndPEExpired;

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "evaluation grace period: info.isInGracePeriod {0}, isRelevantinfoContained {1}", 
                info.IsInGracePeriod, isRelevant);

            // Relevant only when the status is LicenseAndPEExpired, evaluation data exists and
            // IsInGracePeriod is true.
            if (info.IsInGracePeriod)
            {
                return isRelevant;
            }
            return false;
        }
    }

    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(LicenseStatusNotifier))]
    public class LicenseExpiredNotifier : LicenseNotifier
    {
        /// <summary>
        /// Nothing resets this flag, so each instance sends the expired message at most once.
        /// </summary>
        private bool wasLicensedExpiredMessageSent;

        [ImportingConstructor]
        public LicenseExpiredNotifier(IMessageSender sender, MessageComposer composer)
            : base(sender, composer)
        {
            this.wasLicensedExpiredMessageSent = false;
        }

        protected override string MessageFormat
        {
            get
            {
                // Not read on the normal path, because the override of GetNotificationMessage
                // below does not use it.
                throw new NotSupportedException();
            }
        }

        protected override bool IsRelevantInfoContained(LicensingInformation info)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "expired notifier is relevant info contained: info.Maintenance != null {0}, isInGracePeriod {1}, licensing status {2}, is expired: {3}",
                info.Maintenance != null,
                info.IsInGracePeriod,
                info.Status,
                info.Maintenance != null && info.Maintenance.IsExpired);
            // Excludes the grace period, which the two grace period notifiers require, so this
            // notifier and those never match the same state.
            return info.Maintenance != null && !info.IsInGracePeriod &&
                (info.Status == LicensingStatus.Expired ||
                info.Status == LicensingStatus.LicenseAndPEExpired);
        }

        protected override int GetNumberOfRemainingDays(LicensingInformation info)
        {
            // Not used by this class, since its GetNotificationMessage ignores the day count.
            return 0;
        }

        protected override string GetNotificationMessage(LicensingInformation info)
        {
            String message = String.Empty;

            // Day counts and relevant days play no part here; the text goes out on the first
            // relevant check only.
            if (!wasLicensedExpiredMessageSent)
            {
                message = Properties.Resources.LicenseExpiredText;
                wasLicensedExpiredMessageSent = true;
            }

            // Logged after the flag is set, so it reads true even on the call that produced the
            // message.
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "expired notifier, get message: was licensed message already sent {0}, message: {1}", wasLicensedExpiredMessageSent, message);


            return message;
        }
    }
    
    [Export(typeof(LicenseStatusNotifier))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class LicenseMaintenanceNotifier : LicenseNotifier
    {
        [ImportingConstructor]
        public LicenseMaintenanceNotifier(IMessageSender sender, MessageComposer composer)
            : base(sender, composer)
        {

        }

        protected override bool IsRelevantInfoContained(LicensingInformation info)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "unified license notifier: maintenance != null {0}, expiration != null {1}, status: {2}", info.Maintenance != null, 
                info.Maintenance != null && info.Maintenance.ExpirationDate != null, info.Status);

            // Only a license with status Ok and maintenance data gets the expiry countdown.
            return info.Maintenance != null && info.Status== LicensingStatus.Ok;
        }

        protected override string MessageFormat { get { return Properties.Resources.LicenseWillExpireInText; } }

        protected override int GetNumberOfRemainingDays(LicensingInformation info)
        {
            DateTime now = DateTime.UtcNow;
            // ExpirationDate is measured against UTC now; the difference turns negative once the
            // date passes.
            TimeSpan timeSpan = info.Maintenance.ExpirationDate- now;

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "License maintenance notifier: get number of remaining days: expiration date: {0}, current date: {1}, time span: {2}, days to expiration: {3}",
                info.Maintenance.ExpirationDate.ToString(),
                now,
                timeSpan.ToString(),
                (int)Math.Truncate(timeSpan.TotalDays)
                );

            // Rounds up: 9.2 days left gives 10, a relevant day, while the log above shows the
            // truncated 9; -0.5 days gives 0.
            return (int) Math.Ceiling( timeSpan.TotalDays );
        }
    }

    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(LicenseStatusNotifier))]
    public class LicenseGracePeriodNotifier : LicenseMaintenanceNotifier
    {
        [ImportingConstructor]
        public LicenseGracePeriodNotifier(IMessageSender sender, MessageComposer composer)
            : base(sender, composer)
        {

        }

        protected override string MessageFormat
        {
            get { return Properties.Resources.LicenseGracePeriodStartText; }
        }

        protected override bool IsRelevantInfoContained(LicensingInformation info)
        {
            /* get notified 15 days after expiration */
            bool isRelevant = info.Maintenance != null && info.Maintenance.ExpirationDate != null
                && info.Status == LicensingStatus.Expired;

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "unified grace period, is relevant info contained: info.isInGracePeriod {0}, isRelevantinfoContained {1}",
                info.IsInGracePeriod, isRelevant);

            // Needs status Expired, maintenance data and IsInGracePeriod together; otherwise
            // false.
            if (info.IsInGracePeriod)
            {
                return isRelevant;
            }
            return false;
        }
        
        protected override int GetNumberOfRemainingDays(LicensingInformation info)
        {
            int daysToExpiration = base.GetNumberOfRemainingDays(info);
            // Expired 3 days ago gives -3 + 15 = 12, within the first-message range; 5 days ago
            // gives 10, a relevant day.
            return daysToExpiration + 15;
        }
    }
        
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IServiceModule))]
    public class LicensingNotificationsPlanner : IServiceModule
    {
        IScheduler scheduler;
        LicensingController licensing;
        /// <summary>
        /// ImportMany gathers every export of LicenseStatusNotifier, including the five in this
        /// file; each is shared, so their state persists between checks.
        /// </summary>
        IEnumerable<LicenseStatusNotifier> notifiers;
        /// <summary>
        /// -1 means no check is scheduled.
        /// </summary>
        private int taskId;

        [ImportingConstructor]
        public LicensingNotificationsPlanner(IScheduler scheduler, LicensingController licensing, [ImportMany(typeof(LicenseStatusNotifier))] IEnumerable<LicenseStatusNotifier> notifiers)
        {
            this.scheduler = scheduler;
            this.taskId = -1;
            this.licensing = licensing;
            this.notifiers = notifiers;

            // Notification is driven by this event alone; Start does nothing.
            this.licensing.LicensingChange += LicenseChanged;
        }

        public void Start()
        {}

        public void Stop()
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "stopping license verifier notifications planner");
            // Only the pending check is removed; the LicensingChange subscription stays, so a
            // later change schedules checks again.
            RemoveExistingTask();
        }

        public void VerifyLicenseState(LicensingInformation info)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "verifying license state from planner");
            // Each notifier receives the controller's LincensingInformation as read at this point.
            var licenseInfo = licensing.LincensingInformation;
            foreach (var notifier in notifiers)
            {
                notifier.NotifyLicenseStatus(licenseInfo);
            }
        }

        public void LicenseChanged(object sender, LicensingChangeArgs args)
        {
            // Null information or NoKeyFound skips both notification and scheduling.
            if (args.Information != null && (args.Information.Status != LicensingStatus.NoKeyFound))
            {
                VerifyLicenseState(args.Information);
                EnqueueLicenseCheck();
            }
        }

        private void EnqueueLicenseCheck()
        {
            var trigger = new BeldaTia.Common.CustomTimeTrigger();
            trigger.RunEvery = Common.Constants.LicenseNotificationVerificationTimeSpan;
            // Kept so UpdateLicense and Stop can remove the task.
            taskId = scheduler.AddTask(trigger, UpdateLicense, null);
        }

        public void UpdateLicense(int taskId, object state)
        {
            // Removing the task on its first firing makes each registration yield one check;
            // another is scheduled only when LicenseChanged runs again.
            RemoveExistingTask();
            licensing.HandleLicenseKeyChange();
        }

        private int RemoveExistingTask()
        {
            if (taskId != -1)
            {
                scheduler.RemoveTask(taskId);
                taskId = -1;
            }
            // Returns -1 on both paths.
            return taskId;
        }
    }
}
