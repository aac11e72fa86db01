/*
 * Runs database import jobs in the background and lets callers control them by id. A shared
 * service builds a job object from the import type in the settings, gives it the next id,
 * subscribes to its completion, starts it, and stores it so later calls can stop it, read its
 * progress, or ask whether any job is still running. The job base class runs the work on a
 * BackgroundWorker, turns its counters, status and last error into a progress snapshot, and sets
 * an event on completion so a blocking stop can wait for it. Reader extensions fetch columns by
 * name and return a default for DBNull. The abstract updater base declares the per-database
 * upgrade steps and adds helpers for loading embedded scripts, searching script text line by line,
 * and producing schema descriptions that fit a 20-character field.
 */
#pragma warning disable 1591

namespace BeldaTia.DataImporter {
	
	
	/// <summary>
	/// DataImporter
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("09189CDE-C4DB-4A1E-BD4C-08C0C435E997")]
	[System.ComponentModel.Composition.ExportAttribute(typeof(global::BeldaTia.Common.Interfaces.IServiceModule))]
	[System.ComponentModel.Composition.PartCreationPolicyAttribute(System.ComponentModel.Composition.CreationPolicy.Shared)]
	[System.ComponentModel.Composition.ExportAttribute(typeof(global::BeldaTia.Common.Interfaces.IDataImporter))]
	public class DataImporter : global::BeldaTia.Common.Interfaces.IDataImporter, global::BeldaTia.Common.Interfaces.IServiceModule {
		
		/// <summary>
		/// Set by Stop and never cleared, so once the service is stopping every later completion
		/// callback returns at once.
		/// </summary>
		private bool stopping;
		
		/// <summary>
		/// Starts at 0 and each StartJob takes the current value before incrementing, so the first
		/// job gets id 0 and the next id 1; ids are never reused.
		/// </summary>
		private int nextId;

		/// <summary>
		/// Keyed by job id. Nothing in this class removes entries, so finished, canceled and failed
		/// jobs stay visible to GetJobProgress and IsAnyJobPending.
		/// </summary>
		private System.Collections.Generic.Dictionary<int, IDataImporterJob> activeJobs = new System.Collections.Generic.Dictionary<int, IDataImporterJob>();

		/// <summary>
		/// Filled in by MEF composition and read only by IsDbSourceSameAsDestination, which needs
		/// the destination database settings.
		/// </summary>
		[System.ComponentModel.Composition.ImportAttribute(typeof(global::BeldaTia.Common.Interfaces.IGeneralSettings))]
		private BeldaTia.Common.Interfaces.IGeneralSettings GeneralSettings {
			get;
			set;
		}

		/// <summary>
		/// Start service in a non-blocking fashion
		/// </summary>
		public void Start() {
		}
		
		/// <summary>
		/// Stop and clean up the service
		/// </summary>
		public void Stop() {
			// Each job is stopped with waitToFinish true, so the loop blocks on one job at a time
			// until its worker signals completion.
			using (BeldaTia.Common.ActivityTracerScope ts = new BeldaTia.Common.ActivityTracerScope(Log.Trace, "Stopping Data importer")) {
				// The flag is set before any job is stopped, so completion callbacks raised while
				// jobs wind down already see it.
				stopping = true;
				foreach (IDataImporterJob job in activeJobs.Values) {
					job.Stop(true);
				}
			}
		}

		/// <summary>
		/// Start a new import job based on the specified settings
		/// </summary>
		/// <param name="settings">Settings</param>
		/// <returns>Job id</returns>
		public int StartJob(BeldaTia.Common.Data.DataImporterSettings settings) {
			IDataImporterJob newJob = null;
			// From2011 and From2011R3 share one importer. An unknown type throws before an id is
			// taken or anything is registered.
			switch (settings.Type) {
				case BeldaTia.Common.Data.DataImporterType.From2009: {
					newJob = new BeldaTia2009Importer();
					break;
				}
				case BeldaTia.Common.Data.DataImporterType.From2011:
				case BeldaTia.Common.Data.DataImporterType.From2011R3: {
					newJob = new BeldaTia2011Importer();
					break;
				}
				case BeldaTia.Common.Data.DataImporterType.From2012: {
					newJob = new BeldaTia2012Updater();
					break;
				}
				case BeldaTia.Common.Data.DataImporterType.From2013: {
					// For BeldaTia2013 the importer is chosen by the source database type: Embedded
					// uses the Firebird importer, and any other type uses the SQL importer.
					if (settings.DatabaseSettings.DatabaseType == BeldaTia.Common.Data.DatabaseType.Firebird) {
						newJob = new BeldaTia2013FbImporter();
					} else {
						newJob = new BeldaTia2013SqlImporter();
					}
					break;
				}
				default: {
					throw new System.ArgumentException(settings.Type.ToString());
				}
			}
			// The id is set and the Completed handler attached before Start, so even a job that
			// finishes very quickly reports to this service.
			newJob.Id = nextId++;
			newJob.Completed += new System.Action<IDataImporterJob>(JobCompleted);
			newJob.Start(settings);
			// The job is added only after Start returns. For a job built on DataImporterBase, an
			// unsupported type does not throw; it only records an error, so the job is still
			// stored and the error can be read through GetJobProgress.
			activeJobs.Add(newJob.Id, newJob);
			return newJob.Id;
		}
		
		private void JobCompleted(IDataImporterJob job) {
			if (stopping) {
				return;
			}
		}

		/// <summary>
		/// Stop an active job with the given id
		/// </summary>
		/// <param name="jobId">Job id as returned from StartJob</param>
		public void StopJob(int jobId) {
			// An unknown id is ignored. Passing false makes the call return right after
			// cancellation is requested.
			if (activeJobs.ContainsKey(jobId)) {
				activeJobs[jobId].Stop(false); // not waiting for the job to finish
			}
		}

		/// <summary>
		/// Return the current progress of the job with the given id
		/// </summary>
		/// <param name="jobId">Job id as returned from StartJob</param>
		/// <returns>Progress of the job, or null if there is no such job</returns>
		public BeldaTia.Common.Data.DataImporterProgress GetJobProgress(int jobId) {
			// Returns a new snapshot built at call time, or null for an unknown id.
			BeldaTia.Common.Data.DataImporterProgress progress = null;
			if (activeJobs.ContainsKey(jobId)) {
				progress = activeJobs[jobId].Progress;
			}
			return progress;
		}
		
		/// <summary>
		/// Test if there is any pending import job left
		/// </summary>
		public bool IsAnyJobPending() {
			bool ret = false;
			Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Query if any import job is pending");
			// Returns at the first job whose status is InProgress. Jobs that are canceled, failed
			// or finished do not count, and an empty dictionary gives false.
			foreach (System.Collections.Generic.KeyValuePair<int, IDataImporterJob> kvp in activeJobs) {
				if (kvp.Value.Progress.Status == BeldaTia.Common.Data.DataImporterStatusType.InProgress) {
					Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Found pending job with id: {0}", kvp.Key);
					ret = true;
					return ret;
				}
			}
			return ret;
		}

		/// <summary>
		/// Check if settings param has the same destination as the main destination.
		/// </summary>
		public bool IsDbSourceSameAsDestination(BeldaTia.Common.Data.DatabaseSettings settings) {
			bool res = false;
			// The database types must match first. For Firebird only the embedded path is
			// compared; for MsSql both the database name and the server address must match.
			// Comparisons ignore case under the current culture, so "C:\Data\A.fdb" and
			// "c:\data\a.fdb" count as the same. Any other type gives false.
			BeldaTia.Common.Data.DatabaseSettings dbSettings = GeneralSettings.GetDatabaseSettings();
			if (settings.DatabaseType == dbSettings.DatabaseType) {
				if (settings.DatabaseType == BeldaTia.Common.Data.DatabaseType.Firebird && string.Equals(settings.EmbededDatabasePath, dbSettings.EmbededDatabasePath, System.StringComparison.CurrentCultureIgnoreCase)) {
					res = true;
				}
				if (settings.DatabaseType == BeldaTia.Common.Data.DatabaseType.MsSql && string.Equals(settings.DatabaseName, dbSettings.DatabaseName, System.StringComparison.CurrentCultureIgnoreCase) && string.Equals(settings.SQLServerAddress, dbSettings.SQLServerAddress, System.StringComparison.CurrentCultureIgnoreCase)) {
					res = true;
				}
			}
			return res;
		}
	}
}

#pragma warning restore 1591

namespace BeldaTia.DataImporter {
	
	
	/// <summary>
	/// DataImporterBase
	/// </summary>
	public class DataImporterBase : IDataImporterJob {
		
		protected const int batchSize = 1000;
		
		/// <summary>
		/// Together with importedItems this drives the Progress percentage; Start resets both to 0.
		/// </summary>
		protected long itemsCount;
		
		protected long importedItems;
		
		protected string lastError;
		
		protected BeldaTia.Common.Data.DataImporterStatusType status;
		
		protected BeldaTia.Common.Data.DataImporterSettings settings;
		
		protected System.ComponentModel.BackgroundWorker worker;
		
		/// <summary>
		/// Created unsignaled and set by ImportCompeted. Nothing here resets it, so after the first
		/// completion WaitOne returns at once.
		/// </summary>
		protected System.Threading.ManualResetEvent workerIsDone;
		
		/// <summary>
		/// Empty in this class, so Start rejects every type unless a derived class adds the types
		/// it handles.
		/// </summary>
		protected System.Collections.Generic.List<BeldaTia.Common.Data.DataImporterType> supportedTypes = new System.Collections.Generic.List<BeldaTia.Common.Data.DataImporterType>();
		
		public DataImporterBase() {
			// Cancellation support must be on for CancelAsync in Stop to work. The worker runs
			// Import and then ImportCompeted.
			worker = new System.ComponentModel.BackgroundWorker();
			worker.WorkerSupportsCancellation = true;
			worker.DoWork += new System.ComponentModel.DoWorkEventHandler(Import);
			worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(ImportCompeted);
			workerIsDone = new System.Threading.ManualResetEvent(false);
		}
		
		public int Id {
			get;
			set;
		}

		public event System.Action<IDataImporterJob> Completed;

		/// <summary>
		/// The multiplication happens in long before the division, so precision is kept: 1000 of
		/// 2500 items gives 100000 / 2500 = 40. A zero total gives 0 instead of dividing by zero.
		/// </summary>
		public BeldaTia.Common.Data.DataImporterProgress Progress {
			get {
				return new BeldaTia.Common.Data.DataImporterProgress() {
					Progress = itemsCount > 0 ? (int)(importedItems * 100 / itemsCount) : 0,
					Status = status,
					LastError = lastError
				};
			}
		}

		public void Start(BeldaTia.Common.Data.DataImporterSettings settings) {
			// Settings are stored before the worker starts so that Import can read them. If the
			// worker is already busy, the settings and counters are still overwritten but no
			// second run begins.
			if (supportedTypes.Contains(settings.Type)) {
				this.settings = settings;
				itemsCount = 0;
				importedItems = 0;
				if (!worker.IsBusy) {
					worker.RunWorkerAsync();
				}
			} else {
				SetLastError("This job is not supported by this data importer!");
			}
		}

		/// <summary>
		/// Does nothing if the worker is idle. The status becomes Canceled as soon as cancellation
		/// is requested, even before the worker has actually stopped.
		/// </summary>
		public void Stop(bool waitToFinish = true) {
			if (worker.IsBusy) {
				worker.CancelAsync();
				status = BeldaTia.Common.Data.DataImporterStatusType.Canceled;
				if (waitToFinish) {
					workerIsDone.WaitOne();
				}
			}
		}

		/// <summary>
		/// Runs on the worker thread. A BackgroundWorker only stops early if the override checks
		/// CancellationPending.
		/// </summary>
		protected virtual void Import(object sender, System.ComponentModel.DoWorkEventArgs e) {
		}

		/// <summary>
		/// The done event is set before Completed is raised, so a Stop(true) waiting on it is
		/// released first. The handler is copied to a local so that an unsubscribe between the null
		/// check and the call cannot cause a null call.
		/// </summary>
		protected virtual void ImportCompeted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
			workerIsDone.Set();
			System.Action<IDataImporterJob> handler = Completed;
			if (handler != null) {
				handler(this);
			}
		}

		/// <summary>
		/// The error text is used as a format string both for lastError and for the trace, so any
		/// literal braces in it must be escaped even when no args are given.
		/// </summary>
		protected virtual void SetLastError(string error, params object[] args) {
			lastError = string.Format(error, args);
			status = BeldaTia.Common.Data.DataImporterStatusType.ErrorOccured;
			Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, error, args);
		}
	}
}


namespace BeldaTia.DataImporter {
	
	
	/// <summary>
	/// ExtensionMethods
	/// </summary>
	internal static class ExtensionMethods {
        /// <summary>
        /// Returns an empty string instead of DBNull.
        /// </summary>
        public static string GetString(this System.Data.IDataReader dataReader, string name) {
            object o = dataReader[name];
            if (o != System.DBNull.Value)
            {
                return System.Convert.ToString(o);
            }
            return System.String.Empty;
        }
        /// <summary>
        /// DBNull gives 0. A value out of byte range, such as 300, makes Convert throw
        /// OverflowException; the other numeric readers behave the same way for their own ranges.
        /// </summary>
        public static byte GetByte(this System.Data.IDataReader dataReader, string name)
        {
            object o = dataReader[name];
            if (o != System.DBNull.Value)
            {
                return System.Convert.ToByte(o);
            }
            return 0;
        }
        public static short GetInt16(this System.Data.IDataReader dataReader, string name)
        {
            object o = dataReader[name];
            if (o != System.DBNull.Value)
            {
                return System.Convert.ToInt16(o);
            }
            return 0;
        }
        public static int GetInt32(this System.Data.IDataReader dataReader, string name)
        {
            object o = dataReader[name];
            if (o != System.DBNull.Value)
            {
                return System.Convert.ToInt32(o);
            }
            return 0;
        }
        public static long GetInt64(this System.Data.IDataReader dataReader, string name)
        {
            object o = dataReader[name];
            if (o != System.DBNull.Value)
            {
                return System.Convert.ToInt64(o);
            }
            return 0;
        }
        /// <summary>
        /// DBNull gives DateTime.MinValue, so callers must treat that value as "no date".
        /// </summary>
        public static System.DateTime GetDateTime(this System.Data.IDataReader dataReader, string name)
        {
            object o = dataReader[name];
            if (o != System.DBNull.Value)
            {
                return System.Convert.ToDateTime(o);
            }
            else
            {
                return System.DateTime.MinValue;
            }
        }
        
        /// <summary>
        /// The value is parsed from its text form. Null, DBNull, or text that is not a GUID all
        /// give Guid.Empty, because TryParse sets the output to Guid.Empty when it fails.
        /// </summary>
        public static System.Guid GetGuid(this System.Data.IDataReader dataReader, string name) {
            System.Guid uid = System.Guid.Empty;
            object o = dataReader[name];
            if (o != System.DBNull.Value && o != null) {
                System.Guid.TryParse(o.ToString(), out uid);
            }
            return uid;
        }
        
        public static System.Boolean GetBoolean(this System.Data.IDataReader dataReader, string name) {
            object o = dataReader[name];
            // Short-circuits, so DBNull gives false without ever reaching Convert.
            return o != System.DBNull.Value && System.Convert.ToBoolean(o);
        }

        // Reads by column position, as the Dal's DataUtils does.
        public static string ReadString(this System.Data.IDataReader dataReader, int column) {
            return BeldaTia.Dal.DataUtils.ReadString(dataReader, column);
        }

        public static System.DateTime ReadDateTime(this System.Data.IDataReader dataReader, int column) {
            return BeldaTia.Dal.DataUtils.ReadDateTime(dataReader, column);
        }

        public static short ReadInt16(this System.Data.IDataReader dataReader, int column) {
            return BeldaTia.Dal.DataUtils.ReadInt16(dataReader, column);
        }

        public static long ReadInt64(this System.Data.IDataReader dataReader, int column) {
            return BeldaTia.Dal.DataUtils.ReadInt64(dataReader, column);
        }
    }
}

namespace BeldaTia.DataImporter {
	
	
	/// <summary>
	/// DbUpdaterBase
	/// </summary>
	public abstract class DbUpdaterBase {
		
		/// <summary>
		/// used to create the schemadescription field that is added to the schemainfo table
		/// </summary>
		protected const int schemaDescriptionFieldLength = 20;
		
		protected BeldaTia.Common.Data.DataImporterSettings settings;
		
		/// <summary>
		/// The longest description, "BeldaTia 2012 R2 SR", has 19 characters, so none of these is
		/// shortened by GetDbSchemaDescription.
		/// </summary>
		protected System.Collections.Generic.Dictionary<BeldaTiaSchemaVersion, string> schemaDescriptions = new System.Collections.Generic.Dictionary<BeldaTiaSchemaVersion, string>() {
			{ BeldaTiaSchemaVersion.NotAvailable, "Not Available" },
			{ BeldaTiaSchemaVersion.BeldaTia2012, "BeldaTia 2012" },
			{ BeldaTiaSchemaVersion.BeldaTia2012SR1, "BeldaTia 2012 SR1" },
			{ BeldaTiaSchemaVersion.BeldaTia2012R2, "BeldaTia 2012 R2" },
			{ BeldaTiaSchemaVersion.BeldaTia2012R2SR, "BeldaTia 2012 R2 SR" },
			{ BeldaTiaSchemaVersion.BeldaTia2013, "BeldaTia 2013" }
		};
		
		public DbUpdaterBase(BeldaTia.Common.Data.DataImporterSettings settings) {
			this.settings = settings;
		}
		
		/// <summary>
		/// Derived classes supply the database-specific steps; this base only holds the settings
		/// and the shared helpers.
		/// </summary>
		public abstract void Initialize(System.Guid importerId);
		
		public abstract System.Data.IDbConnection CreateConnection();
		
		public abstract bool DoesDbExist();
		
		public abstract string GetUpgradeScriptResourceName(BeldaTiaSchemaVersion currentVersion);
		
		public abstract System.Collections.Generic.List<string> GetTaskNames();
		
		public abstract void ExecuteTask(System.Data.IDbConnection connection, System.IO.StreamReader source, string taskName);
		
		public abstract void ExecuteSpecificTasks(System.Data.IDbConnection connection);
		
		public abstract System.Collections.Generic.List<string> GetActivityLogsTables(System.Data.IDbConnection connection);
		
		public abstract void AlterActivityTable(System.Data.IDbConnection connection, string tableName);
		
		public abstract void UpdateActivityTableWithCategories(System.Data.IDbConnection connection, string tableName);
		
		public abstract void TriggerSurfTimeCalculation(System.Data.IDbConnection connection, System.DateTime date);
		
		public abstract void UpgradeVersion(System.Data.IDbConnection connection, BeldaTiaSchemaVersion versionNumber);
		
		public abstract BeldaTiaSchemaVersion GetDbVersion(System.Data.IDbConnection connection = null);
		
		public abstract void Terminate(System.Data.IDbConnection connection, bool isNormal);
		
		public abstract void UpgradeDBToSr2(System.Data.IDbConnection connection);
		
		public abstract void UpgradeDbStructureToBeldatia2012R2SR(System.Data.IDbConnection connection);
		
		public abstract void UpgradeDbStructureToBeldatia2013(System.Data.IDbConnection connection);
		
		public System.IO.Stream GetScriptResourceStream(string resourceName) {
			// GetExecutingAssembly returns the assembly that contains this method, so scripts are
			// always looked up here, even for derived classes defined elsewhere. The resource name
			// must be the full manifest name.
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			System.IO.Stream stream = null;
			if (assembly != null) {
				stream = assembly.GetManifestResourceStream(resourceName);
			}
			// A missing resource is logged as a warning and then thrown, so callers never receive
			// null. The caller owns the returned stream.
			if (stream == null) {
				Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "GetScriptResourceStream: failed to load resource stream {0}", resourceName);
				throw new System.Exception("Failed to load resource stream " + resourceName);
			}
			return stream;
		}
		
		public static bool FindTextInStream(System.IO.StreamReader source, string text, bool fromStart, out string completeLine) {
			if (fromStart) {
				// After seeking the base stream, the reader's buffer must be discarded; otherwise
				// ReadLine would keep returning text buffered from the old position.
				source.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
				source.DiscardBufferedData();
			}
			bool found = false;
			completeLine = string.Empty;
			string line = string.Empty;
			do {
				line = source.ReadLine();
				// Matching is a case-insensitive substring test, so "go" matches a line "GO". The
				// loop stops at the first match and leaves the reader on the line after it, so a
				// later call with fromStart false continues from there. On an empty stream
				// ReadLine returns null and the result is false.
				if (line != null && line.ToLower().Contains(text.ToLower())) {
					found = true;
					completeLine = line;
				}
			} while (!source.EndOfStream && !found);
			return found;
		}
		
		/// <summary>
		/// By default this does nothing; a derived updater may override it.
		/// </summary>
		public virtual void CleanupActivityLogsJob(System.Data.IDbConnection connection) {
		}
		
		public virtual void SetDbForReading(System.Data.IDbConnection connection) {
			// Getting a database ready for reading is done by moving its schema marker to
			// BeldaTia2012SR1, unless a derived class overrides this.
			UpgradeVersion(connection, BeldaTiaSchemaVersion.BeldaTia2012SR1);
		}
		
		public virtual void DeleteSitesCategoriesTable(System.Data.IDbConnection connection) {
		}
		
		public virtual void PopulateActivityCategories(System.Data.IDbConnection connection, System.Collections.Generic.List<System.DateTime> availableDates) {
		}
		
		/// <summary>
		/// When the lookup fails, TryGetValue sets the description to null, so the fallback to an
		/// empty string is needed before Length is read. An unknown version therefore returns an
		/// empty string, and a longer text is cut to 20 characters to fit the schemainfo field.
		/// </summary>
		public string GetDbSchemaDescription(BeldaTiaSchemaVersion schemaVersion) {
			string description = "";
			if (!schemaDescriptions.TryGetValue(schemaVersion, out description)) {
				Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "GetDbSchemaDescription: Unable to get schema description for value: {0}", schemaVersion);
				description = string.Empty;
			}
			if (description.Length > schemaDescriptionFieldLength) {
				description = description.Substring(0, schemaDescriptionFieldLength);
			}
			return description;
		}
	}
}
