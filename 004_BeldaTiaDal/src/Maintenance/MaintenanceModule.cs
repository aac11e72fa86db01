namespace BeldaTia.Dal.Maintenance
{
	using System;
	using System.Data.Common;
	using System.Diagnostics;

	using System.ComponentModel.Composition;

	using BeldaTia.Common;
	using BeldaTia.Common.Interfaces;

	using BeldaTia.Dal.QueryBuilder;



	/// <summary>
	/// MEF module for maintenance.
	/// </summary>
	[Export(typeof(IServiceModule)), PartCreationPolicy(CreationPolicy.Shared)]
	public class MaintenanceModule : IServiceModule
	{
		/// <summary>
		/// Maintenance subscriber.
		/// </summary>
		private Planner maintenanceWorker = null;

		/// <summary>
		/// Starts this instance.
		/// </summary>
		public void Start()
		{
			using (new ActivityTracerScope(Log.Trace, "Starting DBMaintenance service."))
			{
				try
				{
					this.maintenanceWorker = new Planner();
					this.maintenanceWorker.SubscribeForMaintenance();
				}
				catch (Exception ex)
				{
					Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to start Maintenance service: {0}", ex);
					this.maintenanceWorker = null;
					// The worker is cleared so a later Stop will not call Unsubscribe on it. The
					// caller still receives the error.
					throw;
				}
			}
		}

		/// <summary>
		/// Stops this instance.
		/// </summary>
		public void Stop()
		{
			using (new ActivityTracerScope(Log.Trace, "Stopping DBMaintenance service"))
			{
				try
				{
					if (this.maintenanceWorker != null)
					{
						this.maintenanceWorker.Unsubscribe();
					}
				}
				catch (Exception ex)
				{
					Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to stop Maintenance service: {0}", ex);
					// Cleared so a repeated Stop does not call Unsubscribe again. The error still
					// reaches the caller.
					this.maintenanceWorker = null;
					throw;
				}
			}
		}
	}

	/// <summary>
	/// Subscribe events and configures maintenance.
	/// </summary>
	internal class Planner
	{
		/// <summary>
		/// Gets or sets the scheduler.
		/// </summary>
		/// <value>
		/// The scheduler.
		/// </value>
		[Import]
		private IScheduler Scheduler { get; set; }

		/// <summary>
		/// Gets or sets the retention settings object.
		/// </summary>
		/// <value>
		/// The retention settings object.
		/// </value>
		[Import]
		private IGeneralSettings RetentionSettings { get; set; }

		/// <summary>
		/// Gets or sets the data layer.
		/// </summary>
		/// <value>
		/// The data layer.
		/// </value>
		[Import]
		private IDataLayer DataLayer { get; set; }

		/// <summary>
		/// The task id.
		/// </summary>
		private int taskId = -1;

		/// <summary>
		/// The immediat task id.
		/// </summary>
		private int immediatTaskId = -1;

		/// <summary>
		/// The compute surf time task id.
		/// </summary>
		private int computerSurfTimeTaskId = -1;

		/// <summary>
		/// Initializes a new instance of the <see cref="Planner" /> class.
		/// </summary>
		public Planner()
		{
			// Fills the [Import] properties. Scheduler, RetentionSettings and DataLayer are only
			// usable after this call.
			CatalogManager.Instance.ComposeParts(this);
		}

		/// <summary>
		/// Subscribes to events for doing maintenance.
		/// </summary>
		public void SubscribeForMaintenance()
		{
			DailyTrigger trigger = new DailyTrigger();
			trigger.DaysInterval = 1;
			DateTime yesterday = DateTime.Now.AddDays(-1);
			// RunAt is midnight at the start of yesterday, a time already past, with a one-day
			// interval.
			trigger.RunAt = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, 0, 0, 0);
			this.taskId = this.Scheduler.AddTask(trigger, new TriggerAction(DoMaintenanceTask), null);
			this.Scheduler.EnableTask(this.taskId);

			CustomTimeTrigger customTimeTrigger = new CustomTimeTrigger();
			customTimeTrigger.RunEvery = Properties.Settings.Default.ComputeSurfTimeInterval;
			// Uses today's date with the time of day from ComputeSurfTimeStarTime. The task
			// repeats every ComputeSurfTimeInterval.
			customTimeTrigger.RunAt = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, Properties.Settings.Default.ComputeSurfTimeStarTime.Hour, Properties.Settings.Default.ComputeSurfTimeStarTime.Minute, Properties.Settings.Default.ComputeSurfTimeStarTime.Second);
			this.computerSurfTimeTaskId = this.Scheduler.AddTask(customTimeTrigger, RunComputeSurfTimeTask, null);
		}

		/// <summary>
		/// Determines whether this instance is subscribed.
		/// </summary>
		/// <returns>
		///   <c>true</c> if this instance is subscribed; otherwise, <c>false</c>.
		/// </returns>
		public bool IsSubscribed()
		{
			// Only the daily task decides this. Unsubscribe checks the other ids separately.
			return (this.taskId >= 0);
		}

		/// <summary>
		/// Unsubscribes this instance.
		/// </summary>
		public void Unsubscribe()
		{
			if (this.IsSubscribed())
			{
				this.Scheduler.RemoveTask(this.taskId);
			}

			if (this.immediatTaskId >= 0)
			{
				this.Scheduler.RemoveTask(this.immediatTaskId);
			}

			if (this.computerSurfTimeTaskId >= 0)
			{
				this.Scheduler.RemoveTask(this.computerSurfTimeTaskId);
			}
		}

		/// <summary>
		/// Does the maintenance task.
		/// </summary>
		/// <param name="taskId">The task id.</param>
		/// <param name="state">The state.</param>
		private void DoMaintenanceTask(int taskId, object state)
		{
			try
			{
				DbProvider provider = new DbProvider();
				provider.GetDataAccessor().ExecuteNonQuery(this.CompleteRetentionCommand, null);
			}
			catch (Exception ex)
			{
				// Errors are traced and swallowed, so a failed run does not propagate out of the
				// scheduler callback.
				Log.Trace.TraceEvent(TraceEventType.Critical, 0, "Maintenance task failed. {0}", ex);
			}
		}

		/// <summary>
		/// Runs the compute surf time task.
		/// </summary>
		/// <param name="taskId">The task id.</param>
		/// <param name="state">The state.</param>
		private void RunComputeSurfTimeTask(int taskId, object state)
		{
			try
			{
				DbProvider provider = new DbProvider();
				provider.GetDataAccessor().ExecuteNonQuery(this.CompleteComputeSurfTimeCommand, null);
				
			}
			catch (Exception ex)
			{
				Log.Trace.TraceEvent(TraceEventType.Critical, 0, "Compute surf time task failed. {0}", ex);
			}
		}

		/// <summary>
		/// Completes the cleanup command.
		/// </summary>
		/// <param name="command">The command.</param>
		private void CompleteRetentionCommand(DbCommand command, DALParameters parameters)
		{
			int retention = this.RetentionSettings.GetDataRetention();
			int detailedRetention = this.RetentionSettings.GetDetailedDataRetention();

			// Cut-offs keep the current time of day: with retention 30 at 10:00, the date is 30
			// days earlier at 10:00. SP_DO_MAINTENANCE decides which rows go.
			DateTime retentionDate = DateTime.Now.AddDays(-retention);
			DateTime detailedRetentionDate = DateTime.Now.AddDays(-detailedRetention);

			command.CommandText = "SP_DO_MAINTENANCE";
			// Parameter names must match the stored procedure's inputs.
			command.CommandType = System.Data.CommandType.StoredProcedure;

			DbParameter param = command.CreateParameter();
			param.ParameterName = "RETENTIONDATE";
			param.Value = retentionDate;
			command.Parameters.Add(param);

			param = command.CreateParameter();
			param.ParameterName = "DETAILEDRETENTIONDATE";
			param.Value = detailedRetentionDate;
			command.Parameters.Add(param);
		}

		/// <summary>
		/// Completes the compute surf time command.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <param name="parameters">The parameters.</param>
		private void CompleteComputeSurfTimeCommand(DbCommand command, DALParameters parameters)
		{
			command.CommandText = "SP_COMPUTE_SURFTIME";
			command.CommandType = System.Data.CommandType.StoredProcedure;
			// The TimeSpan setting becomes whole seconds, e.g. 00:05:00 gives 300.
			command.CommandTimeout = Convert.ToInt32(Properties.Settings.Default.ComputerSurfTimeCommandTimeout.TotalSeconds);

			DbParameter param = command.CreateParameter();
			param.ParameterName = "DATEVALUE";
			// Passes today at midnight, not the current time.
			param.Value = DateTime.Today;
			command.Parameters.Add(param);
		}
	}
}
