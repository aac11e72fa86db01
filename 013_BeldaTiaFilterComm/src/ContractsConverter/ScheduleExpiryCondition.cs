/*
 * Emits a contract schedule condition holding an expiry moment as Unix seconds. The constructor
 * keeps the DateTime and marks the condition non-empty. AsProtectorCondition converts the value,
 * appends one condition to the shared list and returns its Id.
 */
using System;
using System.Collections.Generic;
using Contracts;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class ScheduleExpiryCondition : Condition
    {
        DateTime expireDateTime;

        public ScheduleExpiryCondition(DateTime expireDateTime)
        {
            this.expireDateTime = expireDateTime;
            IsEmpty = false;
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            if (IsEmpty)
            {
                return null;
            }

            var condition = CreateEmptyCondition();
            condition.ScheduleCondition = new Contracts.ScheduleCondition(ToUnixTime(expireDateTime));
            allConditions.Add(condition);

            return condition.Id;
        }

        private long ToUnixTime(DateTime dateTime)
        {
            // The value is first converted to UTC and then measured from the Unix epoch.
            // Convert.ToInt64 rounds TotalSeconds to the nearest whole second, so one day after
            // the epoch in UTC gives 86400.
            return Convert.ToInt64((dateTime.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds);
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            throw new NotImplementedException();
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            throw new NotImplementedException();
        }
    }
}
