/*
 * Builds and sends the update result e-mail for one engine. Recipients come from the notifications
 * settings, and the subject and body are filled from resource templates using the engine's stored
 * update status. Version text uses a C1/C2/C3 form for BitDefender and Kaspersky. A failed Patch
 * update lists the failed patch files when any were recorded. Send errors are logged and rethrown
 * to the caller.
 */
using System;
using System.ComponentModel.Composition;
using System.Text;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Properties;
using System.Diagnostics;

namespace BeldaTia.AutoUpdate
{
	[Export(typeof(INotificationSender))]
	[PartCreationPolicy(CreationPolicy.Shared)]
	class NotificationSender : INotificationSender
	{
		private IMessageSender MessageSender;
		private INotificationsSettings NotificationsSettings;
		private IAutoUpdateSettingsManager AutoUpdateSettingsManager;

		[ImportingConstructor]
		public NotificationSender(IMessageSender messageSender, INotificationsSettings settings, IAutoUpdateSettingsManager settingsManager)
		{
			MessageSender = messageSender;
			NotificationsSettings = settings;
			AutoUpdateSettingsManager = settingsManager;
		}

		public void SendNotification(EngineType engineType, bool updateSucceeded)
		{
			try
			{
				// GetNotificationsSettings is read twice: once inside GetEmailMessage for the
				// recipients and once here as the send settings.
				MessageSender.SendMessage(GetEmailMessage(engineType, updateSucceeded), NotificationsSettings.GetNotificationsSettings());
			}
			catch (Exception e)
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to send email for {0} update: {1}", engineType, e);
				throw;
			}
		}

		private EmailMessage GetEmailMessage(EngineType engineType, bool updateSucceeded)
		{
			var status = AutoUpdateSettingsManager.GetAutoUpdateEngineData(engineType);
			var lastEngineVersion = GetLastEngineVersion(status);
			// Time and version come from the status saved before this call, not from the running
			// update.
			var lastUpdated = status.UpdateStatus.LastUpdated;
			var notificationsSettings = NotificationsSettings.GetNotificationsSettings();

			var emailMessage = new EmailMessage();
			emailMessage.ToEmailAddresses = notificationsSettings.RecipientsEmails;

			if (updateSucceeded)
			{
				emailMessage.Subject = String.Format(Resources.AutoUpdateSuccessfulNotificationSubject, engineType);
				emailMessage.Body = String.Format(Resources.UpdateSucceededMessage, lastUpdated, engineType, lastEngineVersion);
			}
			else
			{
				emailMessage.Subject = String.Format(Resources.AutoUpdateFailedNotificationSubject, engineType);
				// Failure mails carry neither the version nor the last update time.
				emailMessage.Body = String.Format(GetFailedDownloadMessage(engineType));
			}


			return emailMessage;
		}

		private String GetLastEngineVersion(AutoUpdateEngineData engineData)
		{
			// These two engines track three component versions, giving text like "C1: 5; C2: 7;
			// C3: 2", instead of a single engine version.
			if (IsINCAV2Engine(engineData))
			{
				string format = "C1: {0}; C2: {1}; C3: {2}";
				var c1 = engineData.UpdateStatus.LastLocalC1Version;
				var c2 = engineData.UpdateStatus.LastLocalC2Version;
				var c3 = engineData.UpdateStatus.LastLocalC3Version;
				return String.Format(format, c1, c2, c3);
			}

			return engineData.UpdateStatus.LastLocalEngineVersion.ToString();
		}

		private bool IsINCAV2Engine(AutoUpdateEngineData engineData)
		{
			return engineData.EngineType == EngineType.BitDefender || engineData.EngineType == EngineType.Kaspersky;
		}

		private string GetFailedDownloadMessage(EngineType engineType)
		{
			if (engineType == EngineType.Patch)
			{
				string failedDownloads = GetFailedDownloadFiles();
				// GetFailedDownloadFiles always starts with a newline, so an empty failed list
				// yields only whitespace and selects the message without file names.
				if (String.IsNullOrWhiteSpace(failedDownloads))
				{
					return String.Format(Resources.UpdateFailedForPatches, Environment.NewLine, EngineType.Patch);
				}
				else
				{
					// Each file name ends up on its own line after the leading newline.
					return String.Format(Resources.UpdateFailedForTheFollowingPatches, Environment.NewLine, EngineType.Patch, GetFailedDownloadFiles());
				}
			}
			return String.Format(Resources.UpdateFailedMessage, Environment.NewLine, engineType);
		}

		private string GetFailedDownloadFiles()
		{
			StringBuilder filesList = new StringBuilder();
			filesList.AppendLine();
			var files = AutoUpdateSettingsManager.GetFailedDownloadFiles(EngineType.Patch);
			foreach (string file in files)
			{
				filesList.Append(file);
				filesList.AppendLine();
			}
			return filesList.ToString();
		}
	}
}
