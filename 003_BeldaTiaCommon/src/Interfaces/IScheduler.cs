using System;

namespace BeldaTia.Common.Interfaces
{
	public interface IScheduler
	{
		/// <summary>
		/// Returns the task id that the update, remove, enable and disable calls take.
		/// </summary>
		int AddTask(Trigger trigger, TriggerAction action, object state = null);

		/// <summary>
		/// action and state are optional here, as they are when adding a task.
		/// </summary>
		void UpdateTask(int taskId, Trigger trigger, TriggerAction action = null, object state = null);

		/// <summary>
		/// The task then repeats every interval counted from lastRun, with its action and state.
		/// </summary>
		void UpdateTask(int taskId, TimeSpan interval, DateTime lastRun);

		/// <summary>
		/// The time the task runs next.
		/// </summary>
		DateTime GetNextUpdateRunAt(int taskId);

		void RemoveTask(int taskId);

		void EnableTask(int taskId);

		void DisableTask(int taskId);
	}
}
