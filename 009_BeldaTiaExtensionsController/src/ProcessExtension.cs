/*
 * Runs an engine as a separate process reached over an `AVChannel` named by `channelId`. `Start`
 * launches the process with the last update time as an argument, opens the channel with retries,
 * marks the extension Started and notifies the registered observer. The observer receives the
 * channel name, or an empty string when the extension is disabled or unlicensed. `GetState`
 * reports Stopped whenever the channel is not open, whatever the field says.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BeldaTia.Common.Data;
using BeldaTia.Common.Utils;
using BeldaTia.ExtensionsController.Channels;

namespace BeldaTia.ExtensionsController
{
	public class ProcessExtension : Extension, IDisposable
	{
		public EngineType Type
		{
			get
			{
				return type;
			}
		}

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
		readonly AVChannel channel;
		readonly ExtensionVersion versioning;
		ProcessHandler process;
		readonly ExtensionProcessInfo processInfo;
		ExtensionStateNotifier notifier;
		/// <summary>
		/// Taken from `processInfo.InternalArguments`; it names the channel and is the name sent to
		/// the observer.
		/// </summary>
		readonly string channelId;
		/// <summary>
		/// Defaults to construction time until a preparer calls `SetLastUpdate` before `Start`.
		/// </summary>
		DateTime lastUpdate;


		public ProcessExtension(EngineType type, ExtensionFileInfo info, ExtensionVersion versioning, bool isEnabled)
		{
			this.isEnabled = isEnabled;
			this.type = type;
			this.versioning = versioning;
			state = ExtensionState.Stopped;
			this.processInfo = new ExtensionProcessInfo(info);
			channelId = processInfo.InternalArguments;
			channel = new AVChannel(channelId);
			lastUpdate = DateTime.Now;
			// Treated as licensed until `SetIsLicensed` says otherwise.
			isLicensed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the channel is released; a running process is not stopped here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				channel.Dispose();
			}
		}

		public Task<Exception> Start()
		{
			return Task<Exception>.Factory.StartNew(() =>
			{
				try
				{
					Start(false);
					return null;
				}
				catch (Exception e)
				{
					Log.Trace.TraceEvent(TraceEventType.Warning, 0, "exception when starting {0}, error: {1}", Utils.GetEnumName(type), e.ToString());
					return e;
				}
			});
		}

		public void Start(bool isOnUpdate)
		{
			state = ExtensionState.Starting;
			Log.Trace.TraceEvent(TraceEventType.Information, 0, "starting extension {0} last updated: {1}", Utils.GetEnumName(type), lastUpdate.ToString());
			try
			{
				// The argument is the last update time in seconds, set before the handler is built
				// from `processInfo`.
				processInfo.SetArgument(GetLastUpdateString(lastUpdate));
				process = new ProcessHandler(processInfo);
				// Passes true on a normal start and false on an update.
				process.Start((isOnUpdate == false));
				// The version is marked complete before the channel opens, so a channel failure
				// afterwards still leaves the update recorded.
				UpdateVersion(isOnUpdate);
				channel.Start(BeldaTia.ExtensionsController.Properties.Settings.Default.ExtensionRetriesCount);
				state = ExtensionState.Started;
				// Must follow the Started assignment, because `NotifyExtensionState` sends only in
				// that state.
				NotifyExtensionState();
				Log.Trace.TraceEvent(TraceEventType.Information, 0, "Success managed to start process extension {0}, is on update? {1}", Utils.GetEnumName(type), isOnUpdate);
			}
			catch (ProcessStartException e)
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "missing extension: {0}, error: {1}", processInfo.Name, e);
				state = ExtensionState.IsInvalid;
				throw new ExtensionControllerException(type, e.ToString());
			}
			catch (Exception e)
			{
				Log.Trace.TraceEvent(TraceEventType.Warning, 0, "unexpected exception when starting extension {0}, error: {1}", Utils.GetEnumName(type), e);
				state = ExtensionState.IsInvalid;
				StopProcess();
				throw;
			}
		}

		void UpdateVersion(bool isOnUpdate)
		{
			if (isOnUpdate)
			{
				this.versioning.UpdateComplete();
			}
		}

		static string GetLastUpdateString(DateTime lastUpdate)
		{
			// Uses the value as stored, with no time zone conversion; 1970-01-02 00:00:30 gives
			// 86430. `ToString` uses the current culture for any fractional part.
			double totalSeconds = (lastUpdate - new DateTime(1970, 01, 01)).TotalSeconds;
			return totalSeconds.ToString();
		}

		public void Stop()
		{
			// Stop shuts the channel instead of calling `StopProcess`. Exceptions are logged and
			// swallowed, leaving the state at Stopping.
			try
			{
				Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "stopping extension: {0}", Utils.GetEnumName(type));
				state = ExtensionState.Stopping;

				if (process.IsProcessStarted())
				{
					CloseChannel();
				}
				process = null;
				state = ExtensionState.Stopped;
				Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "stopped extension: {0}", Utils.GetEnumName(type));
			}
			catch (Exception e)
			{
				Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "unable to stop extension: {0}, error: {1}, {2}", Utils.GetEnumName(type), e.Message, e.StackTrace);
			}
		}

		void CloseChannel()
		{
			if (channel.IsOpen())
			{
				channel.ShutDown();
			}
			else
			{
				Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "channel already closed when trying to close extension: {0}", Utils.GetEnumName(type));
			}
		}

		void StopProcess()
		{
			if (process != null)
			{
				process.Stop();
				process = null;
			}
		}

		public void Enable()
		{
			Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "enabling {0}", Utils.GetEnumName(type));
			isEnabled = true;
			NotifyExtensionState();
			Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "enabled {0}", Utils.GetEnumName(type));
		}

		public void Disable()
		{
			Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "disabling {0}", Utils.GetEnumName(type));
			isEnabled = false;
			NotifyExtensionState();
			Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "disabled {0}", Utils.GetEnumName(type));
		}

		public VersionInfo GetVersionInfo()
		{
			return versioning.GetCurrentVersion();
		}

		public void WaitForState(ExtensionState expectedState, int timeoutInMilliseconds)
		{
			ExtensionState currentState = state;
			for (int checkTime = 0; currentState != expectedState && checkTime < timeoutInMilliseconds; checkTime += 100, currentState = state)
			{
				Thread.Sleep(100);
			}
		}

		public void Invalidate()
		{
			versioning.InvalidateCurrentVersion();
		}

		public ExtensionState GetState()
		{
			// Checks the channel on every call, so a process that closed its channel reads as
			// Stopped.
			if (!channel.IsOpen())
			{
				return ExtensionState.Stopped;
			}
			return state;
		}

		public ExtensionState GetState(TimeSpan? timeout)
		{
			if (!channel.IsOpen(timeout))
			{
				return ExtensionState.Stopped;
			}
			return state;
		}

		public void DeployUpdateFromLocation(string updateLocation, string updateName)
		{
			// Clears and redeploys into the process folder with the versioning object's version
			// file.
			ExtensionUpdateDeployer deployer = new ExtensionUpdateDeployer(updateLocation, updateName, processInfo.Path, versioning.GetVersionFile());
			deployer.Clean();
			deployer.Deploy();
		}

		public void NotifyExtensionState()
		{
			// Sends only when an observer is registered and the extension is Started; otherwise it
			// just logs.
			if (notifier != null && state == ExtensionState.Started)
			{
				string channelName = channelId;
				if (!isEnabled || !isLicensed)
				{
					// An empty name is sent in place of the channel id when the engine is disabled
					// or unlicensed.
					channelName = "";
				}

				Log.Trace.TraceEvent(TraceEventType.Information, 0, "sending channel name {0} for engine {1}", channelName, Utils.GetEnumName(type));
				notifier.NotifyExtensionState(channelName, Type);
			}
			else
			{
				Log.Trace.TraceEvent(TraceEventType.Information, 0, "extension {0} not started, will not notify listeners for channel {1}", type, channelId);
			}
		}

		public void RegisterObserver(ExtensionStateNotifier notifier)
		{
			this.notifier = notifier;
		}

		public void SetLastUpdate(DateTime lastUpdate)
		{
			this.lastUpdate = lastUpdate;
		}

		public bool IsEnabled()
		{
			return isEnabled;
		}

		public void SetIsLicensed(bool isLicensed)
		{
			// A licence change is reported at once, but only while Started.
			this.isLicensed = isLicensed;
			NotifyExtensionState();
		}

		public void SetApplicationInfo(ExtensionLicensing licensingData)
		{
			
		}

		public bool IsProcessRunning()
		{
			// `process` is null before the first start and after `Stop`.
			return process != null && process.IsProcessStarted();
		}
	}
}
