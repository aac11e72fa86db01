/*
 * Builds a contract time-of-day condition from a begin and end given in seconds since midnight.
 * The constructor marks it empty when the range is reversed or spans a whole day; in that case
 * AsProtectorCondition adds nothing and returns null. Otherwise it appends one condition and
 * returns its Id.
 */
using System.Collections.Generic;
using Contracts;
using BeldaTia.Common.Data;
using BeldaTia.FilterComm.ContractsConverter;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class TimeOfDayCondition : Condition
    {
        uint beginTime;
        uint endTime;

        public TimeOfDayCondition(uint beginTime, uint endTime)
        {
            this.beginTime = beginTime;
            this.endTime = endTime;

            IsEmpty = IsInvalidRange(beginTime, endTime) || RangeCoversAWholeDay(beginTime, endTime);
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            if (IsEmpty)
            {
                return null;
            }

            var newCondition = CreateCondition();
            allConditions.Add(newCondition);
            return newCondition.Id;
        }

        private Contracts.Condition CreateCondition()
        {
            Contracts.Condition condition = CreateEmptyCondition();
            condition.TimeCondition = new Contracts.TimeCondition();
            condition.TimeCondition.BeginTime = beginTime;
            // EndTime is stored 60 seconds later than given, so an end of 17:00, given as 61200,
            // is stored as 61260.
            condition.TimeCondition.EndTime = endTime + 60;
            return condition;
        }

        private static bool RangeCoversAWholeDay(uint start, uint end)
        {
            // 86340 seconds is 23 hours 59 minutes, so a range of exactly that length, such as 0
            // to 86340, counts as the whole day. Reversed ranges are rejected first in the
            // constructor, so end minus start cannot wrap here.
            var secondsInDay = 86340u;
            return end - start == secondsInDay;
        }

        private static bool IsInvalidRange(uint start, uint end)
        {
            return start > end;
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
