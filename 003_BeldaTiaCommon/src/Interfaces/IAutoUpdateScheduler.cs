/*
 * Scheduling part of auto update, with the same TaskIds map and two task signatures that
 * IAutoUpdateManager also declares.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IAutoUpdateScheduler
    {
        Dictionary<EngineType, int> TaskIds { get; set; }
        void UpdateScheduledTaskForEngine(EngineType engineType);
        void AddAutoUpdateSchedulerTasks(IEnumerable<EngineType> engineTypes);
    }
}
