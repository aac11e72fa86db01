/*
 * Turns a list of system days into a contract day-of-week condition. The constructor decides
 * emptiness up front: no days, or every day of the week, means the condition restricts nothing.
 * AsProtectorCondition then does one of two things. If the condition is empty, it returns null.
 * Otherwise it builds a condition whose DayCondition holds the days translated one by one through
 * DayOfWeekConverter, appends it to the shared list and returns its Id.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts;
using BeldaTia.Common.Data;
using DayOfWeek = System.DayOfWeek;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class DaysOfWeekCondition : Condition
    {
        private List<DayOfWeek> days;

        public DaysOfWeekCondition(List<DayOfWeek> sysDays)
        {
            days = sysDays;
            IsEmpty = !days.Any() || IsAllWeekCovered(days);
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            if (IsEmpty)
            {
                // Nothing is appended to allConditions in this case, so there is no Id to
                // reference.
                return null;
            }

            Contracts.Condition newCondition = CreateCondition();
            allConditions.Add(newCondition);
            return newCondition.Id;
        }

        private Contracts.Condition CreateCondition()
        {
            Contracts.Condition condition = CreateEmptyCondition();
            condition.DayCondition = new Contracts.DayCondition(ConvertSysDays(days));
            return condition;
        }

        private static List<Contracts.DayOfWeek> ConvertSysDays(List<System.DayOfWeek> sysDays)
        {
            var dayList = new List<Contracts.DayOfWeek>();

            foreach (DayOfWeek day in sysDays)
            {
                dayList.Add(DayOfWeekConverter.Convert(day));
            }

            return dayList;
        }


        private static bool IsAllWeekCovered(List<DayOfWeek> days)
        {
            // Fewer than seven entries cannot cover the week. Seven or more entries still need
            // each day checked, since duplicates such as two Mondays can fill the count.
            if (days.Count < 7)
            {
                return false;
            }

            if (!days.Contains(DayOfWeek.Sunday)) return false;
            if (!days.Contains(DayOfWeek.Monday)) return false;
            if (!days.Contains(DayOfWeek.Tuesday)) return false;
            if (!days.Contains(DayOfWeek.Wednesday)) return false;
            if (!days.Contains(DayOfWeek.Thursday)) return false;
            if (!days.Contains(DayOfWeek.Friday)) return false;
            if (!days.Contains(DayOfWeek.Saturday)) return false;

            return true;
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            throw new System.NotImplementedException();
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            throw new System.NotImplementedException();
        }
    }
}
