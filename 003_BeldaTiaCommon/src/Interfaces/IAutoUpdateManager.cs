/*
 * Per-engine auto-update control: it starts or cancels an update, refreshes an engine's scheduled
 * task and registers scheduler tasks for several engines. TaskIds maps each engine to an integer
 * task id.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IAutoUpdateManager
    {
        Dictionary<EngineType, int> TaskIds { get; set; }
        void StartUpdateForEngine(EngineType engineType);        
        void CancelUpdateForEngine(EngineType engineType);
        void UpdateScheduledTaskForEngine(EngineType engineType);
        void AddAutoUpdateSchedulerTasks(IEnumerable<EngineType> engineTypes);
        
    }
}
