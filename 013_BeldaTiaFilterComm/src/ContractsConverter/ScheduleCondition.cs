/*
 * Turns a set of schedule filters into an OR of per-schedule conditions. Emptiness is fixed in the
 * constructor by whether any schedule exists. Both output paths build a fresh OrCondition holding
 * one SingleScheduleCondition per SchedulerFilter and delegate to it: AsProtectorCondition to its
 * contract form, AddToInitializedRemoteCondition to its remote form.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts;
using BeldaTia.Common.Data;
using BeldaTia.FilterComm.ContractsConverter;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class ScheduleCondition : Condition
    {
        private IEnumerable<SchedulerFilter> schedules;

        public ScheduleCondition(IEnumerable<SchedulerFilter> schedules)
        {
            this.schedules = schedules;
            // The sequence is enumerated here and again each time the per-schedule conditions are
            // built, so it must be readable more than once.
            IsEmpty = !schedules.Any();
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            if (IsEmpty)
            {
                return null;
            }

            var orForSchedules = BuildInternalConditionsForSchedules();

            return orForSchedules.AsProtectorCondition(allConditions);
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            if (!IsEmpty)
            {
                OrCondition internalCondition = BuildInternalConditionsForSchedules();
                internalCondition.AddToRemoteCondition(parentFilter);
            }
        }

        private OrCondition BuildInternalConditionsForSchedules()
        {
            OrCondition orForSchedules = new OrCondition();
            orForSchedules.AddRange(ConvertFiltersToSingleScheduleConditions());
            return orForSchedules;
        }

        private IEnumerable<SingleScheduleCondition> ConvertFiltersToSingleScheduleConditions()
        {
            // The list is filled eagerly, so AddRange receives a fixed set of conditions.
            List<SingleScheduleCondition> conditions = new List<SingleScheduleCondition>();
            foreach (SchedulerFilter schedulerFilter in schedules)
            {
                var newCondition = new SingleScheduleCondition(schedulerFilter);
                conditions.Add(newCondition);
            }
            return conditions;
        }
    }
}
