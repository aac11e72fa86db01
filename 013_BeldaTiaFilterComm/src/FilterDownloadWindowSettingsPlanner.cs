/*
 * MEF-exported planner that, once the filter connects, sends the browsers-only download status
 * flag from the general settings and then the browser user-agent list from the download window
 * settings. It keeps only the two injected settings objects and returns Order 6.
 */
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.FilterComm
{
	[Export(typeof(IFilterPlanner))]
	class FilterDownloadWindowSettingsPlanner : IFilterPlanner
	{
		private IGeneralSettings generalSettings;
		private IDownloadWindowSettings downloadWindowSettings;

		[ImportingConstructor]
		public FilterDownloadWindowSettingsPlanner(IGeneralSettings generalSettings, IDownloadWindowSettings downloadWindowSettings)
		{
			this.generalSettings = generalSettings;
			this.downloadWindowSettings = downloadWindowSettings;
		}

		public string Id
		{
			get
			{
				return "downloadWindowsSettingsPlanner";
			}
		}

		public uint Order
		{
			get
			{
				return 6;
			}
		}

		public void OnFilterConnected(IFilterConfigurationCommunicator communicator)
		{
			// Both values are read fresh on every connection, so a reconnect picks up the current
			// settings.
			var isEnabled = this.generalSettings.GetShowDownloadStatusForBrowsersOnly();
			communicator.ToggleBrowsersDownloadStatusWindow(isEnabled);

			UserAgentsSettings userAgents = this.downloadWindowSettings.GetDownloadWindowSettings();
			communicator.SetBrowsersUserAgents(userAgents);
		}
	}
}
