/*
 * Checks the license by posting the GSafe engine's download request to the server and counting any
 * returned bytes as a valid license. ValidateEngines feeds each check result into a
 * LicenseCheckCounter, which decides when failures should disable the engines. It then asks
 * LicensingController to switch the engine state only when that state disagrees with the outcome.
 * The counter starts as a DateTimeLicenseCheckCounter and can be replaced through
 * ChangeLicenseCheckCounter.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using BeldaTia.AutoUpdate.Properties;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.AutoUpdate
{
	[Export(typeof(LicenseVerifier))]
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class LicenseWebVerifier : LicenseVerifier
	{
		private LicensingController licensing;
		private IGeneralSettings generalSettings;
		private AutoUpdateInterogator interogator;
		private IAutoUpdateDownloadSettings downloadSettings;
		private LicenseCheckCounter licenseCheckCounter;
		

		/// <summary>
		/// GSafe's download settings and enabled flag are the reference for every check and state
		/// comparison.
		/// </summary>
		private EngineType testingEngine = EngineType.GSafe;


		[ImportingConstructor]
		public LicenseWebVerifier(LicensingController licensing, IGeneralSettings generalSettings, AutoUpdateInterogator interogator, IAutoUpdateDownloadSettings downloadSettings)
		{
			this.licensing = licensing;
			this.generalSettings = generalSettings;
			this.interogator = interogator;
			this.downloadSettings = downloadSettings;
			licenseCheckCounter = new DateTimeLicenseCheckCounter();
		}

		public void ChangeLicenseCheckCounter(LicenseCheckCounter newCounter)
		{
			licenseCheckCounter = newCounter;
		}

		public void ValidateEngines()
		{
			var isLicenseValid = IsLicenseValid();
			licenseCheckCounter.UpdateIsValid(isLicenseValid);
			var shouldDisableEngines = licenseCheckCounter.ShouldDisableEngines();

			Log.Trace.TraceEvent(TraceEventType.Information, 0, "Validating engines resulted in engines are valid? {0}, was exception thrown while validating {1}, should the engines be disabled {2}",
				isLicenseValid.IsLicenseValid, isLicenseValid.WasExceptionThrown, shouldDisableEngines);

			bool currentEnginesState = licensing.LincensingInformation.Limitations.EnginesState[testingEngine];

			// && binds tighter than ||, so this toggles when the engines are on and the counter
			// says disable, or when they are off and the check passed; for example, engines off
			// plus a valid check calls ToggleEnginesState(true).
			if (currentEnginesState && shouldDisableEngines != false || !currentEnginesState && isLicenseValid.IsLicenseValid)
			{
				licensing.ToggleEnginesState(isLicenseValid.IsLicenseValid);
			}
		}

		public LicenseValidity IsLicenseValid()
		{
			LicenseValidity result = new LicenseValidity();
			try
			{
				var downloadParams = downloadSettings.GetDownloadSettings(testingEngine, PatchType.Default);

				int checkBytes = Settings.Default.LicenseCheckByteCount;
				using (var response = interogator.DoPost(downloadParams))
				{
					using (var responseStream = response.GetResponseStream())
					{
						byte[] licenseKey = new byte[checkBytes];
						int readBytes = responseStream.Read(licenseKey, 0, checkBytes);
						// A single Read of up to LicenseCheckByteCount bytes is made; at least one
						// byte counts as valid, and an empty body counts as invalid.
						result.IsLicenseValid = readBytes != 0;
					}
				}
			}
			catch (Exception exc)
			{
				Log.Trace.TraceEvent(TraceEventType.Information, 0, "Error while verifing license key: {0}", exc);
				// IsLicenseValid keeps whatever the new LicenseValidity started with; this flag
				// records that the outcome came from an error rather than from a server reply.
				result.WasExceptionThrown = true;
			}
			return result;
		}
	}
}
