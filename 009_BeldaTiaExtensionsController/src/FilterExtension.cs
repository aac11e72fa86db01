/*
 * Runs an engine inside the filter instead of a separate process. Starting asks a filter
 * communicator to load the engine from its deployed folder, polls until it reports loaded, then
 * pushes the enable flag through the enabler. The `state` field moves Starting to Started, or to
 * Stopped or IsInvalid on failure, and `GetState` forces Stopped whenever the deployer finds no
 * files. Enable, disable and licensing reach the filter only while Started and otherwise just
 * store the flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.ThriftHelper;

namespace BeldaTia.ExtensionsController
{
	public class FilterExtension : Extension
	{
		public EngineType Type => type;
		public bool IsLicensed
		{
			get
			{
				return isLicensed;
			}
			set
			{
				SetIsLicensed(value);
			}
		}

		readonly EngineType type;
		ExtensionState state;
		bool isEnabled;
		bool isLicensed;
		readonly IFilterConfigurationCommunicatorFactory commFactory;
		readonly FilterExtensionEnabler loader;
		readonly ExtensionVersion versioning;
		readonly FilterExtensionDeployer deployer;
		readonly string extensionPath;
		/// <summary>
		/// Held for the whole load, wait and enable sequence, so concurrent starts do not
		/// interleave loads on the filter.
		/// </summary>
		object startingExtensionLock;
		readonly IEnumerable<string> extensionFiles;

		public FilterExtension(EngineType type, IFilterConfigurationCommunicatorFactory commFactory, FilterExtensionInformation info, ExtensionVersion versioning, bool isEnabled, FilterExtensionEnabler enabler, FilterExtensionDeployer deployer)
		{
			this.commFactory = commFactory;
			extensionPath = info.ExtensionPath;
			extensionFiles = info.ExtensionFiles;
			this.versioning = versioning;
			this.isEnabled = isEnabled;
			this.type = type;
			this.loader = enabler;
			this.deployer = deployer;

			this.startingExtensionLock = new Object();
		}

		public Task<Exception> Start()
		{
			// Failures come back as the task's result instead of being thrown; a null result means
			// success, so callers must inspect `Result`.
			return Task<Exception>.Factory.StartNew(() =>
			{
				try
				{
					Start(false);
					return null;
				}
				catch (Exception e)
				{
					Log.Trace.TraceEvent(TraceEventType.Warning, 0, "exception when starting {0}, error {1}", Utils.GetEnumName(type), e);
					return e;
				}
			});
		}

		/// <summary>
		/// When `isOnUpdate` is true, the versioning object is told the update is complete once the
		/// engine has loaded.
		/// </summary>
		public void Start(bool isOnUpdate)
		{
			Log.Trace.TraceEvent(TraceEventType.Information, 0, "starting filter extension {0}, from: {1}", Utils.GetEnumName(type), extensionPath);
			state = ExtensionState.Starting;
			try
			{
				// If nothing is deployed, the filter is never contacted and the extension ends
				// Stopped without an exception.
				if (deployer.IsEngineDeployed(extensionPath))
				{
					lock (startingExtensionLock)
					{
						IFilterConfigurationCommunicator channel = commFactory.GetCommunicator();
						channel.LoadEngine(type, extensionPath);
						WaitForLoadComplete(channel);
						UpdateVersion(isOnUpdate);
						state = ExtensionState.Started;
						// Sends the stored enable flag; licensing is not consulted on this path.
						loader.SetEnableState(isEnabled);
						Log.Trace.TraceEvent(TraceEventType.Information, 0, "Success managed to start filter extension {0}, is on update? {1}", Utils.GetEnumName(type), isOnUpdate);
					}
				}
				else
				{
					Log.Trace.TraceEvent(TraceEventType.Information, 0, "filter extension {0} not deplyed", Utils.GetEnumName(type));
					state = ExtensionState.Stopped;
				}
			}
			catch (FilterCommunicationException e)
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "filter disconnected while extension: {0}, error: {1}", Utils.GetEnumName(type), e);
				state = ExtensionState.Stopped;
			}
			catch (FilterApplicationCommunicationException e)
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "invalid extension: {0}, error: {1}", Utils.GetEnumName(type), e);
				state = ExtensionState.IsInvalid;
				throw new ExtensionControllerException(type, e.ToString());
			}
		}

		void UpdateVersion(bool isOnUpdate)
		{
			if (isOnUpdate)
			{
				this.versioning.UpdateComplete();
			}
		}

		/// <summary>
		/// Checks once, then up to 600 more times at 100 ms intervals, roughly 60 seconds in all,
		/// before throwing.
		/// </summary>
		void WaitForLoadComplete(IFilterConfigurationCommunicator channel)
		{
			bool isComplete = channel.IsEngineLoaded(type);
			int tries = 600;
			while (!isComplete && tries != 0)
			{
				Thread.Sleep(100);
				isComplete = channel.IsEngineLoaded(type);
				--tries;
			}
			if (!isComplete)
			{
				throw new FilterCommunicationException(String.Format("loading {0} engine timed out", Utils.GetEnumName(type)));
			}
		}

		public void Stop()
		{
			state = ExtensionState.Stopped;
			Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "stopping extension {0} from {1}", Utils.GetEnumName(type), extensionPath);
		}

		public void Enable()
		{
			Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "enabling {0}", Utils.GetEnumName(type));
			isEnabled = true;
			// Enabling needs both Started and licensed, while `Disable` pushes whenever Started.
			if (state == ExtensionState.Started && isLicensed)
			{
				loader.SetEnableState(isEnabled);
			}
			else
			{
				Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "extension {0} not started, changing only the is enabled flag to isEnabled true", Utils.GetEnumName(type));
			}
			Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "enabled {0}", Utils.GetEnumName(type));
		}

		public void Disable()
		{
			Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "disabling {0}", Utils.GetEnumName(type));
			isEnabled = false;
			if (state == ExtensionState.Started)
			{
				loader.SetEnableState(isEnabled);
			}
			else
			{
				Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "extension {0} not started, changing only the is enabled flag to isEnabled false", Utils.GetEnumName(type));
			}
			Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "disabled {0}", Utils.GetEnumName(type));
		}

		public VersionInfo GetVersionInfo()
		{
			return versioning.GetCurrentVersion();
		}

		/// <summary>
		/// Reads the raw field, so deployment is not rechecked, and returns silently whether or not
		/// the state was reached. Example: with a 250 ms timeout it sleeps at checkTime 0, 100 and
		/// 200, about 300 ms in total.
		/// </summary>
		public void WaitForState(ExtensionState expectedState, int timeoutInMilliseconds)
		{
			ExtensionState currentState = state;
			for (int checkTime = 0; currentState != expectedState && checkTime < timeoutInMilliseconds; checkTime += 100, currentState = state)
			{
				Thread.Sleep(100);
			}
		}

		public void RegisterObserver(ExtensionStateNotifier notifier)
		{
		}

		public void NotifyExtensionState()
		{
			// Here notification restarts the engine in the background and logs a failure reported
			// by the task.
			Start().ContinueWith((t)=> 
			{
				if (t.Result != null)
				{
					Log.Trace.TraceEvent(TraceEventType.Warning, 0, "failed to start extension {0}, error: {1}", Type, t.Result.ToString());
					Invalidate();
				}
			});
		}

		public void Invalidate()
		{
		}

		public ExtensionState GetState()
		{
			// Writes Stopped back into `state`, so later `Enable` and `Disable` calls only store
			// the flag until the next start.
			if (!deployer.IsEngineDeployed(extensionPath))
			{
				state = ExtensionState.Stopped;
				return ExtensionState.Stopped;
			}
			return state;
		}

		/// <summary>
		/// The timeout is ignored.
		/// </summary>
		public ExtensionState GetState(TimeSpan? timeout)
		{
			return GetState();
		}

		public void DeployUpdateFromLocation(string updateLocation, string updateName)
		{
			Log.Trace.TraceEvent(TraceEventType.Information, 0, "updating location: {0}, update name: {1}", updateLocation, updateName);
			deployer.DeployExtension(updateLocation, updateName, extensionPath, versioning.GetVersionFile());
		}

		public void SetLastUpdate(DateTime lastUpdate)
		{
		}

		public bool IsEnabled()
		{
			return isEnabled;
		}

		public void SetIsLicensed(bool isLicensed)
		{
			// Sends the licence value itself as the enable state, so granting a licence while
			// Started turns the filter feature on even when `isEnabled` is false.
			if (state == ExtensionState.Started)
			{
				loader.SetEnableState(isLicensed);
			}
			this.isLicensed = isLicensed;
		}

		public void SetApplicationInfo(ExtensionLicensing licensingData)
		{

		}

		public bool IsProcessRunning()
		{
			// Opens a fresh communicator for this single query and disposes it afterwards.
			using (IFilterConfigurationCommunicator channel = commFactory.GetCommunicator())
				return channel.IsEngineLoaded(type);
		}
	}
}
